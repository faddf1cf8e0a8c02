/*
 * Counts the targets hit in the scene and reports head shots and level completion to UIHandler.
 * Fire marks that firing has begun and passes it on to the shooter.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager _instance;
	public static bool firestart;
	public int mi_totalTargetToHit;
	int mi_targetsHit;

	void Awake(){
		_instance = this;
		PlayerPrefs.SetString(StaticVariables.reloadvideo, "false");
		if (!PlayerPrefs.HasKey(StaticVariables.gun5unlocked)) {
			PlayerPrefs.SetString(StaticVariables.gun5unlocked, "false");
		}
	}

	//fire button
	public void Fire(){
		firestart = true;
		genericShooter.myScript.CheckFire(true);
	}

	public void OnTargetHit(Collider _hit){
		GameObject target = _hit.gameObject;
		// A head hit hides the head's parent, not only the head collider.
		if (_hit.tag == "Head") {
			UIHandler.Instance.OnHeadShot();
			target = _hit.transform.parent.gameObject;
		}
		target.SetActive(false);
		mi_targetsHit++;
		if (mi_targetsHit == mi_totalTargetToHit) {
			UIHandler.Instance.ShowLevelComplete();
		}
	}
}
