/*
 * Test helpers that reset the process-wide state and drive the game as the player's start does.
 * Start destroys every object, restores the public fields of StaticVariables to their first
 * values, clears PlayerPrefs and loads MenuScene; Level and Playing build on it, and Wait runs
 * fixed frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the start does: a fresh MenuScene, frames of 1/30 s.
static class Game {

	static System.Reflection.FieldInfo[] state = typeof(StaticVariables).GetFields();
	/// <summary>
	/// Taken once, when the class is first used, before any test has changed a field.
	/// </summary>
	static object[] startState = System.Array.ConvertAll(state, f => f.GetValue(null));

	public static void Start(){
		foreach (GameObject go in Engine.objects.ToArray()) {
			Object.Destroy(go);
		}
		for (int i = 0; i < state.Length; i++) {
			state[i].SetValue(null, startState[i]);
		}
		PlayerPrefs.values.Clear();
		Time.timeScale = 1;
		Input.mousePosition = Vector3.zero;
		GameManager.firestart = false;
		Engine.SceneBuilder = Scenes.Build;
		SceneManager.LoadScene("MenuScene");
	}

	public static void Level(int level){
		Start();
		StaticVariables.iCurrentLevel = level;
		SceneManager.LoadScene("LoadingScene");
	}

	// A level in play: the offer and the task page closed, the gun ready.
	public static UIHandler Playing(int level){
		Level(level);
		Wait(0.1f);
		UIHandler.Instance.Closebuttlerpopup();
		// The 4.1 s wait outlasts the level 1 help image, which LevelTests shows gone by then, so
		// the task page is open to be closed.
		Wait(4.1f);
		UIHandler.Instance.CloseTaskpopup();
		Wait(0.6f);
		return UIHandler.Instance;
	}

	public static void Wait(float seconds){
		for (int i = (int)System.Math.Round(seconds * 30); i > 0; i--) {
			Engine.Frame(1 / 30f);
		}
	}

	public static T Get<T>(string name) where T : Component {
		return Scenes.Find(name).GetComponent<T>();
	}

	public static string Text(string name){
		return Get<Text>(name).text;
	}

	public static bool Shown(string name){
		GameObject go = Scenes.Find(name);
		return go && go.activeInHierarchy;
	}

	public static string Scene(){
		return SceneManager.GetActiveScene().name;
	}
}
