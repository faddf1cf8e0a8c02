/*
 * Makes MySlider reachable from other scripts through the static myScript.
 */
using UnityEngine;

public class ZoomSlider : MonoBehaviour {

	public static ZoomSlider myScript;
	public GameObject MySlider;

	void Awake(){
		myScript = this;
	}
}
