/*
 * Moves a bullet toward _posToMove while isMoveBullet is set; on arrival it stops the camera
 * follow, calls the shooter's OnShoot and destroys itself.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour {

	public Vector3 _posToMove;
	public bool isMoveBullet;
	public float _speed;

	void Update(){
		if (!isMoveBullet) {
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, _posToMove, _speed * Time.deltaTime);
		if (transform.position == _posToMove) {
			isMoveBullet = false;
			CameraSmoothFollow._instance.SetCameraMovementStatus(false, null, CameraSmoothFollow.eCameraMode.MoveCamera);
			genericShooter.myScript.OnShoot();
			Destroy(gameObject);
		}
	}
}
