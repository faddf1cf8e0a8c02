/// <summary>
/// Game-wide state kept in static fields and shared across scenes, along with the PlayerPrefs key
/// names. The values are in-memory defaults that are set again each time the program starts.
/// </summary>
public enum eGameState { None, GamePlay, LevelWin, LevelFail }
public enum eBGSoundSource { GamePlay, NOSound }
public enum eEffectSoundSource { Button, LevelFail, LevelComplete, Carchange, Crash, hit }

public class StaticVariables {

	public static int iCurrentLevel = 1;
	public static int iUnlockLevels = 1;
	public static int iTotalLevels = 15;
	public static int iTotalCoins = 0;
	public static int iTotalDiamond = 0;
	public static int iSoundStatus = 1;
	public static int iSelectedGun = 1;
	public static int iTotalGuns = 20;
	/// <summary>
	/// Twenty characters, as many as iTotalGuns; only the first is 1.
	/// </summary>
	public static string strUnlockedGun = "10000000000000000000";
	public static string Unlockallguns = "false";
	public static bool isShowGuns = false;
	public static string str_DeathReason = "";
	public static eGameState mGameState = eGameState.None;

	#region PlayerPrefs keys
	public static string reloadvideo = "reloadvideo";
	public static string gun5unlocked = "gun5unlocked";
	#endregion
}
