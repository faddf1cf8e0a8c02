/*
 * Moves a CharacterController under gravity in FixedUpdate and applies damage to a hit-point pool,
 * reporting hits or death to UIHandler.
 */
using UnityEngine;


public class playercontroller : MonoBehaviour
{

	public Transform mycamera;
	public float hitpoints=100;
	public	float gravity = 20;
	public float rotatespeed= 4;
	public float speed = 4;
	public float runspeed = 8;
	Vector3 forward = Vector3.forward;
	public bool isenabled =true;
	Vector3 moveDirection = Vector3.zero;
	public float jumpHeight = 2;
	public float jumpinterval=1.5f;
	float nextjump= 1.2f;
	public float dampTime = 2;
	public float smoothSpeed = 2;
	/// <summary>
	/// An empty GameObject created in Awake; it holds only the camera's yaw, so forward stays
	/// horizontal.
	/// </summary>
	Transform reference;
	float stepinterval;
	float nextstep = 1;


	public AudioClip[] footSounds;
	float moveAmount;
	Vector3 right;

	public Transform weaponRoot;
	public bool canrun =true;
	private float movespeed = 0;
	public bool running = false;
	public AudioSource myAudioSource;
	void  Awake (){
		reference = new GameObject().transform;

	}

	void  FixedUpdate (){
		reference.eulerAngles = new Vector3(0,mycamera.eulerAngles.y,0);
		forward= reference.forward;	
		// Right is forward turned 90° about the vertical axis, so forward (0,0,1) gives right
		// (1,0,0).
		right = new Vector3(forward.z, 0, -forward.x);		
		float h = 0.0f;
		float v = 0.0f;
		Animator anim = weaponRoot.GetComponent<Animator>();
		// With h and v fixed at 0 the horizontal motion is zero, so only gravity moves the
		// controller.
		Vector3 targetDirection = h * right + v * forward; 
		CharacterController controller = GetComponent<CharacterController>();
		if (isenabled) {
		        anim.SetBool ("grounded", controller.isGrounded);
		        
		        if (!controller.isGrounded) {
		            // Vertical speed drops by gravity on each airborne step; at a 0.02 s step that
		            // is 20 × 0.02 = 0.4 per step.
		            moveDirection.y -= gravity * Time.deltaTime;
		        }
	
		        moveDirection.z = targetDirection.z;
		        moveDirection.x = targetDirection.x;
		        if (controller.enabled) {
		            controller.Move (moveDirection * Time.deltaTime);
		        }
		    } else {
		        controller.enabled = false;
		    }
	}
	
   //player is Dead. Show the death fail panel
	public void  Damage (float damage)
	{

		// Hit points are truncated for display, so 100 − 35.5 leaves 64.5 and shows 64.
		hitpoints=hitpoints-damage;
		if (hitpoints <= 0) {
			StaticVariables.str_DeathReason = "You are Dead..!!";
			UIHandler.Instance.ShowLevelFail();
		}else
		{
			UIHandler.Instance.PlayerGetHit((int)hitpoints);
		}
	}

}
