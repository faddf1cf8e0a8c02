/*
 * Holds the gun and level tables in a scene instance reached through Instance, and hides the store
 * page. The gun table has twenty guns whose stats never fall from one entry to the next. The level
 * table gives one required fire rate per level, fifteen in all, matching iTotalGuns and
 * iTotalLevels in StaticVariables.
 */
using UnityEngine;

public class CommonUIHandler : MonoBehaviour {

	/// <summary>
	/// Both classes are serializable, so the arrays below are shown and saved in the Inspector; the
	/// constructors only build the initial tables.
	/// </summary>
	[System.Serializable]
	public class GunDetails {
		public string Name;
		public int _iAccuracy, _iFireRate, _iReloadtime, _iBulletCount, _iZoom;
		public GunDetails(string name, int accuracy, int fireRate, int reloadtime, int bulletCount, int zoom){
			Name = name; _iAccuracy = accuracy; _iFireRate = fireRate; _iReloadtime = reloadtime; _iBulletCount = bulletCount; _iZoom = zoom;
		}
	}

	[System.Serializable]
	public class LevelDetails {
		public int _ReqFireRate;
		public LevelDetails(int reqFireRate){ _ReqFireRate = reqFireRate; }
	}

	public static CommonUIHandler Instance;
	public GameObject obj_StorePage;

	/// <summary>
	/// Unity serializes this public array, so values saved on the component in a scene replace
	/// these initializers.
	/// </summary>
	public GunDetails[] _gunDetails = {
		new GunDetails("Hunter", 40, 30, 35, 5, 200),
		new GunDetails("Ranger", 44, 33, 38, 5, 220),
		new GunDetails("Falcon", 48, 36, 40, 6, 240),
		new GunDetails("Striker", 52, 40, 42, 7, 250),
		new GunDetails("Viper", 55, 42, 45, 8, 260),
		new GunDetails("Cobra", 58, 45, 47, 9, 275),
		new GunDetails("Raven", 61, 48, 50, 10, 290),
		new GunDetails("Panther", 64, 51, 52, 11, 300),
		new GunDetails("Ghost", 67, 54, 55, 12, 315),
		new GunDetails("Phantom", 70, 57, 58, 13, 330),
		new GunDetails("Reaper", 73, 60, 61, 14, 345),
		new GunDetails("Titan", 76, 63, 64, 15, 360),
		new GunDetails("Warlord", 79, 66, 67, 16, 375),
		new GunDetails("Tempest", 82, 69, 70, 17, 390),
		new GunDetails("Avenger", 85, 72, 73, 18, 405),
		new GunDetails("Spectre", 88, 76, 76, 19, 420),
		new GunDetails("Predator", 91, 80, 80, 20, 435),
		new GunDetails("Destroyer", 94, 84, 84, 21, 450),
		new GunDetails("Annihilator", 97, 88, 88, 22, 465),
		new GunDetails("Dragon", 100, 92, 92, 23, 475),
	};

	/// <summary>
	/// Values run from 30 to 90, on the same scale as _iFireRate in the gun table, which runs from
	/// 30 to 92.
	/// </summary>
	public LevelDetails[] _levelDetails = {
		new LevelDetails(30), new LevelDetails(30), new LevelDetails(35), new LevelDetails(40), new LevelDetails(40),
		new LevelDetails(45), new LevelDetails(50), new LevelDetails(55), new LevelDetails(60), new LevelDetails(65),
		new LevelDetails(70), new LevelDetails(75), new LevelDetails(80), new LevelDetails(85), new LevelDetails(90),
	};

	void Awake(){
		Instance = this;
	}

	public void CloseStorePage(){
		obj_StorePage.SetActive(false);
	}
}
