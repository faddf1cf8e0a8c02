/*
 * Holds one scene's target text and target count for static access.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {

	public static LevelData Instance;
	public string _targetText;
	public int iTotalTarget;

	void Awake(){
		Instance = this;
	}
}
