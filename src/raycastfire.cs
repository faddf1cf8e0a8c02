/*
 * Casts projectilecount rays along this object's forward, each bent by up to inaccuracy on x and
 * y, within range; a Target or Head hit goes to GameManager, and every hit spawns a bullet there.
 */
using UnityEngine;

public class raycastfire : MonoBehaviour {

	public float inaccuracy;
	public float damage;
	public float range;
	public float force;
	public int projectilecount = 1;

	void fire(){
		for (int i = 0; i < projectilecount; i++) {
			Vector3 direction = transform.forward + new Vector3(Random.Range(-inaccuracy, inaccuracy), Random.Range(-inaccuracy, inaccuracy), 0);
			RaycastHit hit;
			if (Physics.Raycast(transform.position, direction, out hit, range)) {
				if (hit.collider.tag == "Target" || hit.collider.tag == "Head") {
					GameManager._instance.OnTargetHit(hit.collider);
				}
				genericShooter.myScript.CreateBullet(hit.point);
			}
		}
	}
}
