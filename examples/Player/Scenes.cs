// Builds the game's two scenes in code, as their scene files would: the objects, their components and
// the values set in the inspector. Each scene is built under an inactive root that is then activated.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// The root of the scene being built; Build sets it before Menu or Level run, and Make puts any
	/// object given no parent under it.
	/// </summary>
	static Transform root;

	/// <summary>
	/// Any name but "MenuScene" gets the level objects, so loading "LoadingScene" builds a level.
	/// </summary>
	public static void Build(string scene){
		GameObject sceneRoot = new GameObject(scene);
		sceneRoot.SetActive(false);
		root = sceneRoot.transform;
		if (scene == "MenuScene") {
			Menu();
		} else {
			Level();
		}
		sceneRoot.SetActive(true);
	}

	// The first live object of that name, active or not.
	public static GameObject Find(string name){
		// A linear search of Engine.objects in their order; null when no object has the name.
		return Engine.objects.Find(go => go.name == name);
	}

	static GameObject Make(string name, Transform parent, params Type[] types){
		GameObject go = new GameObject(name);
		// The parent setter keeps the world position, so the local position is reset afterwards to
		// place the object at its parent's origin.
		go.transform.parent = parent ? parent : root;
		go.transform.localPosition = Vector3.zero;
		foreach (Type type in types) {
			go.AddComponent(type);
		}
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component {
		return Make(name, parent, typeof(T)).GetComponent<T>();
	}

	// Each empty field of the component that the inspector sets (all of them, or those named) gets a new
	// object under the parent, named after the field.
	static void Wire(Component c, Transform parent, params string[] only){
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			UnityEngine.Object value = f.GetValue(c) as UnityEngine.Object;
			Type type = f.FieldType;
			// Filled fields are skipped, so a last call without names, as for shop, fills only
			// what earlier calls left empty; private fields without SerializeField, and fields
			// missing from a given name list, are skipped too.
			if (value || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || (only.Length > 0 && Array.IndexOf(only, f.Name) < 0)) {
				continue;
			}
			// A GameObject or Transform field gets a bare object; a component field gets an object
			// carrying that component type.
			if (type == typeof(GameObject)) {
				f.SetValue(c, Make(f.Name, parent));
			} else if (type == typeof(Transform)) {
				f.SetValue(c, Make(f.Name, parent).transform);
			} else if (typeof(Component).IsAssignableFrom(type)) {
				f.SetValue(c, Make(f.Name, parent, type).GetComponent(type));
			} else if (typeof(UnityEngine.Object).IsAssignableFrom(type)) {
				// Other engine objects, such as clips, are created on their own and named after
				// the field; arrays and plain values are left as they are.
				value = (UnityEngine.Object)Activator.CreateInstance(type);
				value.name = f.Name;
				f.SetValue(c, value);
			}
		}
	}

	static void Hide(params GameObject[] objects){
		foreach (GameObject go in objects) {
			go.SetActive(false);
		}
	}

	static void Menu(){
		// When SoundsHandler.Instance is already set, no second SoundsHandler is made.
		if (!SoundsHandler.Instance) {
			SoundsHandler sounds = Add<SoundsHandler>("SoundsHandler");
			Wire(sounds, sounds.transform);
			// Wire leaves arrays alone, so the music list is set by hand: one clip named
			// GamePlayMusic.
			sounds._BGSounds = new AudioClip[] { new AudioClip { name = "GamePlayMusic" } };
		}
		CommonUIHandler common = Add<CommonUIHandler>("CommonUIHandler");
		ShopHandler shop = Add<ShopHandler>("ShopHandler", common.transform);
		common.obj_StorePage = shop.gameObject;
		// The three containers come first, so the next calls can put their named text fields
		// beneath them.
		Wire(shop, shop.transform, "obj_Store", "obj_Cash", "obj_Gem");
		Wire(shop, shop.obj_Store.transform, "txt_Levels_Buy", "txt_Vehicles_Buy", "txt_LevelsVehicles_Buy", "txt_NoAds_Buy");
		Wire(shop, shop.obj_Gem.transform, "txt_Gem_1", "txt_Gem_2", "txt_Gem_3");
		Wire(shop, shop.obj_Cash.transform, "txt_Cash_1", "txt_Cash_2", "txt_Cash_3");
		Wire(shop, shop.transform);
		Hide(shop.gameObject);

		UpgradesHandler upgrades = Add<UpgradesHandler>("UpgradesHandler");
		Wire(upgrades, upgrades.transform, "_GunsParent", "obj_WatchVideo", "obj_Buy");
		upgrades._Guns = new GameObject[StaticVariables.iTotalGuns];
		for (int i = 0; i < upgrades._Guns.Length; i++) {
			upgrades._Guns[i] = Make("Gun" + (i + 1), upgrades._GunsParent);
			Hide(upgrades._Guns[i]);
		}
		Wire(upgrades, upgrades.obj_WatchVideo.transform, "txt_VideoCount");
		Wire(upgrades, upgrades.obj_Buy.transform, "txt_Cost");
		Wire(upgrades, upgrades.transform);

		TitleEyeEffect eye = Add<TitleEyeEffect>("TitleEyeEffect");
		Wire(eye, eye.transform);
		Make("Coins", root, typeof(Text), typeof(UpdateCoinCount));
		Make("Diamonds", root, typeof(Text), typeof(UpdateCoinCount)).GetComponent<UpdateCoinCount>().isDiamond = true;
		Make("UpdateMoregamesCount", root, typeof(Text), typeof(UpdateMoregamesCount));
	}

	static void Level(){
		UIHandler ui = Add<UIHandler>("UIHandler");
		// The panels are made first, then the fields that belong under each; the final Wire puts
		// the rest under obj_InGameUI.
		Wire(ui, ui.transform, "obj_LF", "obj_LC", "obj_Pause", "obj_Taskpopup", "obj_Prelclfailpage", "obj_giftbox", "freebulletspopup", "Helpimage", "obj_InGameUI");
		Wire(ui, ui.obj_LC.transform, "_LCBg", "_LC_LReward", "_LC_HReward", "_LC_TReward", "_Mission", "_LC_App");
		Wire(ui, ui.obj_LF.transform, "_LFBg", "_LF_LReward", "_LF_HReward", "_LF_TReward", "_LF_Reason");
		Wire(ui, ui.obj_Pause.transform, "_PAUSEBg", "Sound_text");
		Wire(ui, ui.obj_Taskpopup.transform, "_TaskBg", "Tasktext", "Tasknum", "lvldifficult", "lvlreward", "lvlrequied");
		Wire(ui, ui.obj_Prelclfailpage.transform, "Colorciecle");
		Wire(ui, ui.freebulletspopup.transform, "closebulletbtn");
		// Made by hand because Wire would give this GameObject field a bare object without the
		// CanvasGroup whose alpha the headshot test reads; the alpha starts at 0.
		ui.obj_headshotText = new GameObject("obj_headshotText", typeof(RectTransform), typeof(CanvasGroup));
		ui.obj_headshotText.transform.parent = ui.obj_InGameUI.transform;
		ui.obj_headshotText.GetComponent<CanvasGroup>().alpha = 0;
		Wire(ui, ui.obj_InGameUI.transform);
		// closebulletbtn, a child of freebulletspopup, is hidden on its own, so showing the popup
		// still leaves it hidden until it is shown separately.
		Hide(ui.obj_LF, ui.obj_LC, ui.obj_Pause, ui.obj_Taskpopup, ui.obj_Prelclfailpage, ui.obj_giftbox, ui.freebulletspopup, ui.closebulletbtn, ui.Helpimage);

		Add<GameManager>("GameManager");
		LevelData level = Add<LevelData>("LevelData");
		level._targetText = "Shoot down the 2 targets";
		level.iTotalTarget = 2;
		Add<CommonUIHandler>("CommonUIHandler");
		Add<BleedBehavior>("BleedBehavior");
		Make("Coins", root, typeof(Text), typeof(UpdateCoinCount));
		ZoomSlider zoom = Add<ZoomSlider>("ZoomSlider");
		zoom.MySlider = Make("MySlider", zoom.transform, typeof(Slider));

		GameObject mainCamera = Make("MainCamera", root, typeof(Camera));
		mainCamera.tag = "MainCamera";
		Make("CameraSmoothFollow", root, typeof(Camera), typeof(CameraSmoothFollow));
		playercontroller player = Add<playercontroller>("playercontroller");
		player.gameObject.AddComponent<CharacterController>();
		player.transform.position = new Vector3(0, 1, 0);
		player.mycamera = mainCamera.transform;
		player.weaponRoot = Make("weaponRoot", player.transform, typeof(Animator)).transform;

		genericShooter gun = Make("genericShooter", root, typeof(Animation), typeof(weaponSway), typeof(genericShooter)).GetComponent<genericShooter>();
		gun.transform.position = new Vector3(0, 1.5f, 0);
		gun.normalposition = gun.aimposition = gun.transform.localPosition;
		gun.player = player.transform;
		gun.weaponRoot = player.weaponRoot;
		// The ray source sits at the gun's position (0, 1.5, 0), level with Target1 and with the
		// head of Target2.
		gun.rayfirer = Make("raycastfire", gun.transform, typeof(raycastfire)).transform;
		gun.DelayForShoot = 1;
		gun.Is_ReadyShoot = true;
		gun.Hands = Make("Hands", gun.transform, typeof(SkinnedMeshRenderer));
		gun.GunMesh = new GameObject[] { Make("GunMesh", gun.transform, typeof(MeshRenderer)) };
		gun.muzzle = Make("muzzle", gun.transform, typeof(ParticleSystem)).transform;
		gun.Bullet = Make("Bullet", gun.transform, typeof(BulletControl));
		// The bullet is a hidden template; shots appear in the tests as "Bullet(Clone)" objects.
		Hide(gun.Bullet);
		// This last Wire fills only what was not set above, such as the three animation clips,
		// which it creates directly.
		Wire(gun, gun.transform);
		// Ready and fire take 0.5 s and a reload 1.5 s, the wait EmptyClipReloadsFromTheReserve
		// uses.
		gun.readyAnim.length = gun.fireAnim.length = 0.5f;
		gun.reloadAnim.length = 1.5f;
		foreach (AnimationClip clip in new AnimationClip[] { gun.readyAnim, gun.fireAnim, gun.reloadAnim }) {
			gun.GetComponent<Animation>().AddClip(clip, clip.name);
		}

		// Two targets ahead of the gun, tagged "Target"; the far one has a head above its body.
		Target("Target1", root, new Vector3(0, 1.5f, 30));
		// Target sets the world position after parenting, so the head sits at (0, 1.5, 60) above
		// Target2's body at y -2.5, which with radius 2 reaches only to -0.5, below the ray at
		// 1.5. The "Head" tag replaces the one Target gave.
		Target("Head", Target("Target2", root, new Vector3(0, -2.5f, 60)), new Vector3(0, 1.5f, 60)).gameObject.tag = "Head";
	}

	static Transform Target(string name, Transform parent, Vector3 position){
		SphereCollider collider = Add<SphereCollider>(name, parent);
		collider.radius = 2;
		collider.gameObject.tag = "Target";
		collider.transform.position = position;
		return collider.transform;
	}
}
