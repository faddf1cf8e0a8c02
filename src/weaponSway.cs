/*
 * Tilts the weapon against mouse movement: each frame's mouse delta, scaled by aimAmount while
 * doaim is set or by amount otherwise, gives a pitch and yaw that the local angles ease toward by
 * smooth × deltaTime of the way.
 */
using UnityEngine;

public class weaponSway : MonoBehaviour {

	public bool doaim;
	public float amount = 0.05f;
	public float aimAmount = 0.01f;
	public float smooth = 3f;
	Vector3 lastMouse;

	void Start(){
		lastMouse = Input.mousePosition;
	}

	void Update(){
		Vector3 delta = Input.mousePosition - lastMouse;
		lastMouse = Input.mousePosition;
		float factor = doaim ? aimAmount : amount;
		Vector3 sway = new Vector3(-delta.y * factor, delta.x * factor, 0);
		Vector3 angles = transform.localEulerAngles;
		float t = Time.deltaTime * smooth;
		transform.localEulerAngles = new Vector3(Mathf.LerpAngle(angles.x, sway.x, t), Mathf.LerpAngle(angles.y, sway.y, t), Mathf.LerpAngle(angles.z, sway.z, t));
	}
}
