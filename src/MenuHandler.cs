using UnityEngine;

public class MenuHandler : MonoBehaviour {

	//difficulty of the chosen level, by the level bands of the rewards
	public static string status {
		get {
			if (StaticVariables.iCurrentLevel <= 3) return "Easy";
			if (StaticVariables.iCurrentLevel <= 6) return "Medium";
			if (StaticVariables.iCurrentLevel <= 10) return "Hard";
			return "Expert";
		}
	}
}
