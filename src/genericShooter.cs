/*
 * Runs a first-person rifle. Each Update eases the main and weapon camera FOVs toward aim or
 * normal targets, reads the zoom slider to toggle scope view, reloads an empty magazine and fires
 * from the F key or the Is_Fire flag. fire() needs GameManager.firestart; it plays effects, sends
 * "fire" to the raycastfire component and schedules OnShoot to re-arm Is_ReadyShoot. CreateBullet
 * spawns a bullet for the follow camera to track. While isBulletMoving is set, the scope stays
 * hidden and reloading waits until OnShoot clears the flag.
 */
using UnityEngine;
using System.Collections;

public class genericShooter : MonoBehaviour {

	/// <summary>
	/// Static handle to the last awakened instance, set in Awake.
	/// </summary>
	public static genericShooter myScript;
	public Vector3 normalposition;
	public Vector3 aimposition;
	public float aimFOV = 45f;
	public float normalFOV = 65f;
	public float weaponnormalFOV=32f;
	public float weaponaimFOV = 20f;
	public float speed;
	public Transform player;
	public Transform weaponRoot;
	public bool twohanded;
	public AudioSource myAudioSource;
	public AudioSource fireAudioSource;
	public AudioClip emptySound;
	public AudioClip fireSound;
	public AudioClip readySound;
	public AudioClip reloadSound;
	public LayerMask mask;
	public int ammoToReload = 20;

	public AnimationClip fireAnim;
	public AnimationClip reloadAnim;
	public AnimationClip readyAnim;

	public int projectilecount =1;
	public float inaccuracy = 0.02f;
	public float spreadNormal = 0.08f;
	public float spreadAim = 0.02f;
	public float force = 500f;
	public float damage = 50f;
	public float range = 100f;
	public float smoothdamping = 2f;
	public GameObject shell;
	public Transform shellPos;
	public float shellejectdelay;
	public Transform muzzle;
	public float fireAnimSpeed = 1.1f;
	public float reloadAnimSpeed = 1f;
	public int ammo = 200;
    public int currentammo = 20;
    public GameObject Bullet;
    public Transform BulletPosition;
    public Transform CameraPosition;
    public Transform clipShell;
	public Vector3 retractPos;
	public Camera weaponcamera;
	private float nextField;
	private float weaponnextfield;
	private bool retract;
	[HideInInspector]
	public bool isreloading;
	private bool canaim = true;
	private bool canfire = true;
	private bool canreload = true;
	public Transform rayfirer;
	private float frame;
	private float audioTime;
	public bool Is_Fire;
	public bool Is_ReadyShoot;
	public float DelayForShoot;
	public GameObject Gun,Scope,Hands;
	public GameObject[] GunMesh;
	public bool Is_ZoomMode;
	public float ZoomMiltiplier;
	public bool isCameraZoomed = false;
	bool isBulletMoving = false;
	GameObject obj_BullettoFollow;
    void  Awake ()
    {
		myScript = this;
		ammo = 10000;
		if(StaticVariables.iSelectedGun<=10)
			{
	      	// StaticVariables.iSelectedGun/8 is integer division, so guns 1–7 give 2.7 and guns
	      	// 8–10 give 3.7; later guns use 4.2 and a range of 400.
	      	ZoomMiltiplier = 2.7f + StaticVariables.iSelectedGun/8;
	      	print ("ZoomMiltiplier" +ZoomMiltiplier);
	      	range =200;
      		}
  		else
  			{
  			ZoomMiltiplier =4.2f;
  			range =400;
  			}


	}
	// Use this for initialization
	void  Start ()
	{
		GetComponent<Animation>().Stop();
		onstart();

	}

     void OnEnable()
     {
     	isCameraZoomed = false;
     }
	// Update is called once per frame
	void  Update ()
	{
		audioTime = myAudioSource.time;
		float delta = speed*Time.deltaTime;
		// Each frame the FOVs move part of the way to their targets, at 5× and 2× deltaTime, so
		// zooming eases in instead of snapping.
		float nextFov = Mathf.Lerp(Camera.main.fieldOfView, nextField, Time.deltaTime*5f);
		float weaponnextfov = Mathf.Lerp(weaponcamera.fieldOfView, weaponnextfield,Time.deltaTime*2f);
		Camera.main.fieldOfView = nextFov;
		weaponcamera.fieldOfView = weaponnextfov;

		// With the default FOVs of 65 and 45, 55 is the midpoint, so the view counts as zoomed
		// only once it is past halfway toward aim.
		if(nextFov >= 55)
		{
			isCameraZoomed = false;
		}else
		{
			isCameraZoomed = true ;
		}

		playercontroller px= player.GetComponent<playercontroller>();
		if (px.running) {
		canfire =false;
		}else {
		canfire=true;
		}

		//when retracted, recoil amount is applied
		if(retract){
			canfire =false;
			// This check runs after the running check, so retraction overrides it. While
			// retracted, the weapon slides toward retractPos at 5 units per second and both FOV
			// targets return to normal.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, retractPos, 5f*Time.deltaTime);
			weaponnextfield = weaponnormalFOV;
			nextField = normalFOV;
		}

		weaponSway w = GetComponent<weaponSway>();
		// Zoom mode follows the UI slider: any value of 0.01 or more counts as zoomed.
		if(ZoomSlider.myScript.MySlider.gameObject.GetComponent<UnityEngine.UI.Slider> ().value >=0.01f)
		{
			Is_ZoomMode=true;
		}else
		{
			Is_ZoomMode=false;
		}
		if (Is_ZoomMode && canaim){
			inaccuracy = spreadAim;
			w.doaim = true;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, aimposition, delta);
			// The scope overlay is shown only while no fired bullet is being followed; during a
			// bullet shot the normal meshes are shown instead.
			if(!isBulletMoving)
			{	
		    	StartCoroutine(CamSwitching(false,true));
		       }else
		       {
		       	  StartCoroutine(CamSwitching(true,false));
		       }
				weaponnextfield = weaponaimFOV;
				nextField = aimFOV;
				px.canrun = false;
			}else {
				inaccuracy = spreadNormal;
				w.doaim = false;
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, normalposition, delta);
				StartCoroutine(CamSwitching(true,false));
				weaponnextfield = weaponnormalFOV;
				nextField = normalFOV;
				px.canrun = true;
			}
	// An empty magazine reloads automatically from the reserve, but not while a bullet is being
	// followed.
	if (currentammo ==0||currentammo <=0){
			if(ammo <= 0)
			{
				canfire =false;
				canreload=false;
			if (Input.GetButtonDown("Fire1")) {
				myAudioSource.PlayOneShot(emptySound);
			}else {
				canreload=true;
			}
		}else {
				if(!isBulletMoving)
				{
			    	reload();
				}
			}
		}
		// The F key fires only when the player is not running or retracted, not reloading, and the
		// camera is past the zoom threshold.
		if (Input.GetKeyDown(KeyCode.F))
		if (canfire){
			if (!isreloading){
		        if(isCameraZoomed)
		        {
					 	    fire();
							print("fire Started     ");
		        }
			}
		}
		// Input-driven firing needs three flags: Is_Fire from CheckFire, Is_ReadyShoot re-armed by
		// OnShoot, and GameManager.firestart.
		if(Is_Fire)
		{
			if (Is_ReadyShoot)
			{
			if(GameManager.firestart)
			{
				fire();
				print("fire Started");
			}
			}
		}
	    }

      //Camera and Weapon Camera is Switching 
    public IEnumerator CamSwitching(bool Is_CamState,bool Is_ScopeState)
    {
    	// Update starts this coroutine every frame. The scope and the weapon and hands meshes are
    	// kept opposite, and the aim pointer is hidden while the scope shows.
    	yield return new WaitForSeconds(0f);
    	for (int i = 0; i < GunMesh.Length; i++)
    	{
	    	if(GunMesh[i].GetComponent<MeshRenderer>() != null)
	    	{
	    		GunMesh[i].GetComponent<MeshRenderer>().enabled = Is_CamState;
	    	}
    	}

    	UIHandler.Instance.SetAimPointerVisibility(!Is_ScopeState);
    	Scope.gameObject.SetActive(Is_ScopeState);
    	Hands.GetComponent<SkinnedMeshRenderer>().enabled = Is_CamState;

    }

    //after delay we can shoot the gun is ready event
    public void OnShoot()
    {
    	Is_ReadyShoot = true;
        isBulletMoving = false;
    }

    public void SetZoom(bool Is_ZoomState)
    {
    	Is_ZoomMode = Is_ZoomState;
    }
    void  onstart ()
    {
	    myAudioSource.Stop();
	    fireAudioSource.Stop();
	    retract = false;
	    Animator anim = weaponRoot.GetComponent<Animator>();
	    anim.SetBool("twohanded",twohanded);
	    raycastfire ray = rayfirer.GetComponent<raycastfire>();
	    ray.inaccuracy = inaccuracy;
		ray.damage = damage;
		ray.range = range;
		ray.force = force;
		ray.projectilecount = projectilecount;
	    GetComponent<Animation>().Stop();
	    // If a reload was in progress it resumes; otherwise the ready sound and animation play.
	    if(isreloading){
	      reload();
	    }else {
	    	clipShell.gameObject.SetActive(true);
	      myAudioSource.time=0;
	      myAudioSource.clip = readySound;
	      myAudioSource.loop = false;
	      myAudioSource.volume = 1;
	      myAudioSource.Play();
	      GetComponent<Animation>().Play(readyAnim.name);
	      canfire = true;
	      
	    }
	}

	public void CheckFire(bool Is_FireInput)
	{
		// Is_Fire changes only when firing is allowed and no reload is running, so input during a
		// reload leaves it as it was.
		if(canfire){
		if(!isreloading){
						Is_Fire = Is_FireInput;
			}
		}
	}
     public void  fire ()
    {
		// A shot needs both an idle Animation and GameManager.firestart. firestart is cleared at
		// the end either way, so each time it is set allows at most one shot.
		if(!GetComponent<Animation>().isPlaying){
				if(GameManager.firestart)
				{
					Is_ReadyShoot = false;
					// Is_ReadyShoot stays false until OnShoot runs DelayForShoot seconds later,
					// which spaces automatic shots.
					Invoke("OnShoot",DelayForShoot);
					ParticleSystem[] muzzleparticles = muzzle.GetComponentsInChildren<ParticleSystem>();
					foreach(ParticleSystem particle in muzzleparticles){
						particle.Emit(5);
					}
						raycastfire ray = rayfirer.GetComponent<raycastfire>();
							ray.SendMessage("fire",SendMessageOptions.DontRequireReceiver);
							fireAudioSource.clip = fireSound;
							fireAudioSource.pitch = 0.98f + 0.1f*Random.value;
							fireAudioSource.Play();
							GetComponent<Animation>()[fireAnim.name].speed = fireAnimSpeed;
							GetComponent<Animation>().Play(fireAnim.name);
			// Ammo is spent only while the PlayerPrefs entry named by StaticVariables.reloadvideo
			// is not "true".
			if(PlayerPrefs.GetString(StaticVariables.reloadvideo)!="true")
							{
							currentammo-=1;
							}
				}

		}
	   GameManager.firestart = false;
    }
    void  reload ()
    {
    	if(!GetComponent<Animation>().isPlaying){
	      if(canreload)
	      {
		    	
		        	// With frame at its default 0, savebulletime is 0: reloading lasts the whole
		        	// clip and the clip shell is hidden for half of it.
		        	float savebulletime = GetComponent<Animation>()[reloadAnim.name].length * frame;
		        	StartCoroutine(setreload(GetComponent<Animation>()[reloadAnim.name].length - savebulletime));
		        	StartCoroutine(deactivateShell(GetComponent<Animation>()[reloadAnim.name].length *0.5f - savebulletime));
					myAudioSource.clip = reloadSound;
					myAudioSource.loop = false;
					myAudioSource.volume = 1;
					// The reload sound resumes from audioTime, the audio position that Update
					// records each frame.
					myAudioSource.time = audioTime;
					myAudioSource.Play();
					GetComponent<Animation>()[reloadAnim.name].time = savebulletime;
					GetComponent<Animation>().Play(reloadAnim.name);
					ammoToReload = Mathf.Clamp(ammoToReload, ammoToReload, ammo);
					// Rounds move from reserve to magazine; with the default ammoToReload, 10000
					// and 0 become 9980 and 20.
					ammo -= ammoToReload;
					currentammo += ammoToReload;

		      }
			}
    }
    void  doRetract ()
    {
		retract = true;
    }
     void  doNormal ()
    {
    retract = false;
	onstart();
    }
    IEnumerator ejectshell(float waitTime) {
			yield return new WaitForSeconds (waitTime);
			GameObject shellInstance = Instantiate(shell, shellPos.transform.position, shellPos.transform.rotation);
			shellInstance.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(20f ,80f ,0));
			shellInstance.GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(35f ,45f ,0));
	}


	IEnumerator deactivateShell(float waitTime) {
			clipShell.gameObject.SetActive(false);
			yield return new WaitForSeconds (waitTime);
			clipShell.gameObject.SetActive(true);
	}

	IEnumerator setreload(float waitTime) {
					// For waitTime seconds, key firing, CheckFire and aiming are all blocked.
					isreloading = true;
					canaim = false;
					yield return new WaitForSeconds (waitTime);
					isreloading = false;
					canaim=true;
	}

	public void CreateBullet(Vector3 posToMove)
	{
		// isBulletMoving keeps the scope hidden and auto reload paused until OnShoot clears it.
		isBulletMoving = true;
		GameObject dBullet =Instantiate(Bullet,BulletPosition.position,Quaternion.identity) ;
		dBullet.GetComponent<BulletControl>()._posToMove = posToMove;
		dBullet.transform.parent = BulletPosition.transform.parent;
		dBullet.GetComponent<BulletControl>().isMoveBullet = true;
		dBullet.GetComponent<BulletControl>()._speed = 1.2f;
		dBullet.gameObject.SetActive(true);
		// The pending OnShoot is cancelled, so Is_ReadyShoot and isBulletMoving keep their current
		// values until OnShoot is called again.
		CancelInvoke("OnShoot");

		// The follow camera is first snapped to CameraPosition, then told to track the bullet; one
		// second later SetToMoveCamera switches it to CP3.
		CameraSmoothFollow._instance.transform.position = CameraPosition.position;
		CameraSmoothFollow._instance.transform.rotation = CameraPosition.rotation;
		obj_BullettoFollow = dBullet;
		if(CameraSmoothFollow._instance)
		{
			CameraSmoothFollow._instance.SetCameraMovementStatus(true , dBullet.transform , CameraSmoothFollow.eCameraMode.MoveCamera);	
		}
		Invoke("SetToMoveCamera",1f);

	}

	void SetToMoveCamera()
	{
		// After one second the bullet is detached from the gun and sped up from 1.2 to 35.
		obj_BullettoFollow.transform.parent = null;		
		obj_BullettoFollow.GetComponent<BulletControl>()._speed = 35f;
		if(CameraSmoothFollow._instance)
		{
			CameraSmoothFollow._instance.SetCameraMovementStatus(true , obj_BullettoFollow.transform , CameraSmoothFollow.eCameraMode.CP3);	
		}
	}
}
