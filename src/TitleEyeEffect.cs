/*
 * Makes an image pulse forever. FadeIn tweens alpha to 1 and FadeOut tweens it to 0.1, each over
 * 2.25 s, and each schedules the other through Invoke. OnValueChange writes every tweened value
 * into the image colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleEyeEffect : MonoBehaviour {
	public Image _img;

	float alphaVal = 1;

	void Awake(){
		FadeIn ();
	}
	public void FadeIn(){
		iTween.ValueTo (gameObject,iTween.Hash ("from", alphaVal, "to", 1f, "time", 2.25f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueChange", "onupdatetarget",gameObject));
		Invoke ("FadeOut", 2.4f);
	}

	public void FadeOut(){
		iTween.ValueTo (gameObject,iTween.Hash ("from", alphaVal, "to", 0.1f, "time", 2.25f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueChange", "onupdatetarget",gameObject));
		Invoke ("FadeIn",2.27f);
	}

	public void OnValueChange(float valChange){
		alphaVal = valChange;
		_img.color = new Color (_img.color.r,_img.color.g,_img.color.b,alphaVal);
	}
}
