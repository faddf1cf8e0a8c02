/*
 * Keeps the camera on a target set through SetCameraMovementStatus. In MoveCamera mode it holds
 * the offset taken at that call; in the other mode (CP3) it eases toward a point behind and above
 * the target. Following stops when switched off or when the target is destroyed.
 */
using UnityEngine;

public class CameraSmoothFollow : MonoBehaviour {

	public enum eCameraMode { MoveCamera, CP3 }

	public static CameraSmoothFollow _instance;
	public float distance = 3f;
	public float height = 0.5f;
	public float damping = 5f;
	Transform target;
	eCameraMode mode;
	Vector3 offset;
	bool isFollowing;

	void Awake(){
		_instance = this;
	}

	public void SetCameraMovementStatus(bool _isFollowing, Transform _target, eCameraMode _mode){
		isFollowing = _isFollowing;
		target = _target;
		mode = _mode;
		if (isFollowing) {
			offset = transform.position - target.position;
		}
	}

	void LateUpdate(){
		if (!isFollowing || !target) {
			return;
		}
		if (mode == eCameraMode.MoveCamera) {
			transform.position = target.position + offset;
		} else {
			Vector3 behind = target.position - target.forward * distance + Vector3.up * height;
			transform.position = Vector3.Lerp(transform.position, behind, damping * Time.deltaTime);
		}
	}
}
