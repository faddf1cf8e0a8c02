using UnityEngine;

//the blood overlay on the screen; drawing it is the renderer's part
public class BleedBehavior : MonoBehaviour {

	public static float BloodAmount;
	public float fadeSpeed = 0.5f;

	void Update(){
		BloodAmount = Mathf.Lerp(BloodAmount, 0, fadeSpeed * Time.deltaTime);
	}
}
