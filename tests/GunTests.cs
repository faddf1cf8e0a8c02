/*
 * Drives a level in play and checks the gun: zoom, sway, firing and reloading, what a hit or a
 * miss does, and the rewards and gun 5 offer after a win. Each test starts from Game.Playing,
 * which rebuilds the objects and resets the static state first.
 */
using UnityEngine;
using Xunit;

// genericShooter with raycastfire, BulletControl, CameraSmoothFollow, ZoomSlider, weaponSway and GameManager.
public class GunTests {

	static genericShooter Gun { get { return genericShooter.myScript; } }

	static void Fire(float seconds){
		GameManager._instance.Fire();
		Game.Wait(seconds);
	}

	[Fact]
	public void ZoomShowsTheScopeAndNarrowsTheView(){
		Game.Playing(2);
		Game.Get<UnityEngine.UI.Slider>("MySlider").value = 1;
		Game.Wait(1);
		Assert.True(Gun.Scope.activeSelf);
		Assert.False(Game.Get<UnityEngine.UI.Image>("img_AimPointer").enabled);
		Assert.False(Gun.GunMesh[0].GetComponent<MeshRenderer>().enabled);
		Assert.False(Gun.Hands.GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.InRange(Camera.main.fieldOfView, 45, 46);
		Assert.True(Gun.isCameraZoomed);
		Assert.True(Gun.GetComponent<weaponSway>().doaim);
		Game.Get<UnityEngine.UI.Slider>("MySlider").value = 0;
		Game.Wait(1);
		Assert.False(Gun.Scope.activeSelf);
		Assert.True(Game.Get<UnityEngine.UI.Image>("img_AimPointer").enabled);
		Assert.True(Gun.GunMesh[0].GetComponent<MeshRenderer>().enabled);
		Assert.InRange(Camera.main.fieldOfView, 64, 65);
		Assert.False(Gun.GetComponent<weaponSway>().doaim);
	}

	[Fact]
	public void MouseMovementSwaysTheWeaponLessWhileAiming(){
		Game.Playing(2);
		Input.mousePosition = new Vector3(100, 0, 0);
		Game.Wait(1 / 30f);
		// The mouse starts at 0 and moves 100 in one frame: a target yaw of 100 × 0.05 = 5, eased
		// by 3 × 1/30 = 0.1 of the way, gives free = 0.5; with the mouse still, yaw then shrinks
		// by 0.9 a frame.
		float free = Gun.transform.eulerAngles.y;
		Game.Wait(2);
		Assert.InRange(Gun.transform.eulerAngles.y, 0, free / 10);
		Game.Get<UnityEngine.UI.Slider>("MySlider").value = 1;
		Game.Wait(0.1f);
		Input.mousePosition = new Vector3(200, 0, 0);
		Game.Wait(1 / 30f);
		// Aiming scales by 0.01: a move of 100 aims at 1, so yaw becomes about 0.1, above 0.01 and
		// below free / 2.
		Assert.InRange(Gun.transform.eulerAngles.y, 0.01f, free / 2);
		// A small sway to the left of an angle that reads just under 360.
		Gun.transform.localEulerAngles = new Vector3(0, 359.5f, 0);
		Input.mousePosition = new Vector3(100, 0, 0);
		Game.Wait(1 / 30f);
		// The move of -100 aims at -1; LerpAngle turns the difference of -360.5 into -0.5, so yaw
		// becomes 359.45 rather than the 323.45 a plain lerp would give.
		Assert.InRange(Gun.transform.localEulerAngles.y, 359, 360);
	}

	[Fact]
	public void FireShootsOnceUntilTheGunIsReady(){
		Game.Playing(2);
		Fire(0.1f);
		// One shot emits 5 particles and takes one round, leaving 19; the second Fire, 0.1 s
		// later, does nothing.
		Assert.Equal(5, Gun.muzzle.GetComponent<ParticleSystem>().emitted);
		Assert.Equal(Gun.fireSound, Gun.fireAudioSource.clip);
		Assert.True(Gun.fireAudioSource.isPlaying);
		Assert.True(Gun.GetComponent<Animation>().isPlaying);
		Assert.Equal(19, Gun.currentammo);
		Fire(0.1f);
		Assert.Equal(19, Gun.currentammo);
		Assert.Equal(5, Gun.muzzle.GetComponent<ParticleSystem>().emitted);
	}

	[Fact]
	public void EmptyClipReloadsFromTheReserve(){
		Game.Playing(2);
		Gun.currentammo = 0;
		Game.Wait(0.1f);
		Assert.Equal(20, Gun.currentammo);
		// The full clip of 20 comes out of the reserve, leaving 9980.
		Assert.Equal(9980, Gun.ammo);
		Assert.True(Gun.isreloading);
		Assert.Equal(Gun.reloadSound, Gun.myAudioSource.clip);
		Game.Wait(1.5f);
		Assert.False(Gun.isreloading);
	}

	[Fact]
	public void AHitIsFollowedByTheBulletCameraAndDownsTheTarget(){
		Game.Playing(2);
		Transform camera = CameraSmoothFollow._instance.transform;
		Fire(0.1f);
		// Target1 stands straight ahead at z 30, level with the ray, so it goes down at once.
		Assert.False(Game.Shown("Target1"));
		GameObject bullet = Scenes.Find("Bullet(Clone)");
		Assert.True(bullet.GetComponent<BulletControl>().isMoveBullet);
		Game.Wait(1.3f);
		Assert.True(bullet.transform.position.z > 5);
		Assert.True(camera.position.z > 3);
		Assert.False(Gun.Is_ReadyShoot);
		Game.Wait(1.5f);
		// The bullet object has been destroyed, so it compares false.
		Assert.False(bullet);
		Assert.True(Gun.Is_ReadyShoot);
		float stopped = camera.position.z;
		Game.Wait(0.5f);
		Assert.Equal(stopped, camera.position.z);
	}

	[Fact]
	public void AMissOrAWallDownsNoTargetAndTheGunGetsReadyAgain(){
		Game.Playing(2);
		// With a yaw of 90 the ray's forward is (1, 0, 0), off to the side, so nothing is hit and
		// no bullet is made.
		Gun.rayfirer.eulerAngles = new Vector3(0, 90, 0);
		Fire(0.5f);
		Assert.Null(Scenes.Find("Bullet(Clone)"));
		Assert.False(Gun.Is_ReadyShoot);
		Game.Wait(0.6f);
		Assert.True(Gun.Is_ReadyShoot);
		Assert.True(Game.Shown("Target1"));
		Gun.rayfirer.eulerAngles = Vector3.zero;
		SphereCollider wall = new GameObject("Wall").AddComponent<SphereCollider>();
		wall.radius = 2;
		// An untagged sphere at z 10 stops the ray before it reaches Target1 at z 30.
		wall.transform.position = new Vector3(0, 1.5f, 10);
		Fire(0.1f);
		Assert.True(wall.gameObject.activeSelf);
		Assert.True(Game.Shown("Target1"));
		Game.Wait(3);
		Assert.True(Gun.Is_ReadyShoot);
	}

	[Fact]
	public void LevelCompleteCountsTheRewardAndTheHeadshot(){
		UIHandler ui = Game.Playing(1);
		Fire(3);
		Assert.Equal(0, Game.Get<CanvasGroup>("obj_headshotText").alpha);
		// With Target1 down, the second ray reaches the Head of Target2 at z 60, which counts as a
		// headshot.
		Fire(0.1f);
		Assert.False(Game.Shown("Target2"));
		Assert.Equal(1, Game.Get<CanvasGroup>("obj_headshotText").alpha);
		Assert.True(Game.Shown("obj_LC"));
		Game.Wait(2);
		Assert.Equal("Mission 1 Completed..!!", Game.Text("_Mission"));
		// 1500 for the level and 500 for the headshot give 2000; freecoins then adds 1000 more.
		Assert.Equal("1500", Game.Text("_LC_LReward"));
		Assert.Equal("500", Game.Text("_LC_HReward"));
		Assert.Equal("2000", Game.Text("_LC_TReward"));
		Assert.Equal(2000, StaticVariables.iTotalCoins);
		Assert.Equal(2, StaticVariables.iUnlockLevels);
		Assert.Equal(eGameState.LevelWin, StaticVariables.mGameState);
		Assert.Equal("_LCSound", Game.Get<AudioSource>("_EffectsSoundssource").lastOneShot.name);
		ui.OnButtonClick("Share");
		ui.OnButtonClick("freecoins");
		Assert.Equal(3000, StaticVariables.iTotalCoins);
		ui.OnButtonClick("Next");
		Assert.Equal("MenuScene", Game.Scene());
	}

	static UIHandler Complete(int level){
		UIHandler ui = Game.Playing(level);
		Fire(3);
		Fire(3);
		Assert.Equal(eGameState.LevelWin, StaticVariables.mGameState);
		return ui;
	}

	[Fact]
	public void NextOnLevelsTwoToFourOffersGunFive(){
		// Level 3 is won first without a claim: after 6.1 s the menu loads with gun 5, '0' at
		// index 4, still locked.
		UIHandler ui = Complete(3);
		ui.OnButtonClick("Next");
		Assert.True(Game.Shown("obj_giftbox"));
		Game.Wait(6.1f);
		Assert.Equal("MenuScene", Game.Scene());
		Assert.Equal('0', StaticVariables.strUnlockedGun[4]);

		ui = Complete(2);
		ui.OnButtonClick("Next");
		ui.Gun5claim();
		Assert.Equal('1', StaticVariables.strUnlockedGun[4]);
		Assert.Equal("true", PlayerPrefs.GetString(StaticVariables.gun5unlocked));
		Assert.Equal("MenuScene", Game.Scene());
	}
}
