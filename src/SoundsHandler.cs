/*
 * Keeps one persistent audio object with two sources: a background source for music and an effects
 * source for one-shot clips, reached through the static Instance. Mute state lives in
 * StaticVariables.iSoundStatus (1 on, 0 off) and is applied through AudioListener.volume and the
 * effects volume. Music changes go through OnChangeBGSound, which starts the new clip silent and
 * fades it in with an iTween tween that calls updateVolumeItween on every step.
 */
using UnityEngine;

public class SoundsHandler : MonoBehaviour {

	public  static SoundsHandler Instance;

	[SerializeField] AudioSource _BGSoundsource;
	[SerializeField] AudioSource _EffectsSoundssource;

	public AudioClip[] _BGSounds;
	public AudioClip _ButtonSound;
	public AudioClip _LFSound;
	public AudioClip _LCSound;
	public AudioClip _Carchange;
	public AudioClip _HitWall;
	public AudioClip[] _CrashSounds;
	public AudioClip[] _Hit;

	float BGVolume = 0.5f;

	/// <summary>
	/// The current music choice. A request equal to it is ignored, so the same track is never
	/// restarted.
	/// </summary>
	eBGSoundSource mState = eBGSoundSource.NOSound;

	void Awake(){
		Instance = this;
		DontDestroyOnLoad (this);
		SetSoundOnAwake ();
	}

	/// <summary>
	/// Flips the status: 1 becomes 0, and any other value becomes 1. The listener volume then mutes
	/// or unmutes all output, while the music source itself is left at 0.5.
	/// </summary>
	public void ChangeSoundState (){
		print ("Sound" + StaticVariables.iSoundStatus);
		if (StaticVariables.iSoundStatus == 1) {
			StaticVariables.iSoundStatus = 0;
		} else {
			StaticVariables.iSoundStatus = 1;
		}
		updateVolumeItween (StaticVariables.iSoundStatus);
		AudioListener.volume = StaticVariables.iSoundStatus;
		_BGSoundsource.volume = 0.5f;
		print ("Sound" + StaticVariables.iSoundStatus);
	}

	void SetSoundOnAwake(){
		_EffectsSoundssource.volume = StaticVariables.iSoundStatus;
		// With status 1 the music target becomes 0.5; with status 0 it becomes 0.
		BGVolume = Mathf.Min (StaticVariables.iSoundStatus,0.5f);
		updateVolumeItween (BGVolume);
	}

	#region sounds
	public void OnChangeBGSound(eBGSoundSource mSource){
		print ("mSource" + mSource + "mState" + mState);
		if (mState == mSource) {
			return;
		}
		mState = mSource;
		if (mSource == eBGSoundSource.NOSound) {
			_BGSoundsource.Stop ();
			return;
		} else {
			// The enum value is used as the array index, so _BGSounds needs a clip at the position
			// of every non-silent value.
			_BGSoundsource.clip = _BGSounds [(int)mSource];
			_BGSoundsource.Play ();
			_BGSoundsource.volume = 0;
			BGVolume = Mathf.Min (StaticVariables.iSoundStatus,0.5f);
			// Gameplay music gets a louder ceiling, 0.7 instead of 0.5. Both ceilings drop to 0
			// when sound is off.
			if (mSource == eBGSoundSource.GamePlay) {
				BGVolume = Mathf.Min (StaticVariables.iSoundStatus,0.7f);
			}
			FadeVolumeOfBG (false);
		}
	}

	public void FadeVolumeOfBG(bool FadeOut){
		float mVal = 0;
		if (FadeOut) {
			mVal = 0;
		} else {
			mVal = BGVolume;
		}

		// Tweens from the current volume to the target over 3 s. iTween passes each step to
		// updateVolumeItween on this object.
		iTween.ValueTo (gameObject,iTween.Hash ("from", _BGSoundsource.volume, "to", mVal, "time", 3.0f, "easetype", iTween.EaseType.linear, "onupdate", "updateVolumeItween", "onupdatetarget",gameObject));
	}

	public void updateVolumeItween(float vl){
		_BGSoundsource.volume = vl;
	}

	public void OnPlayEffect(eEffectSoundSource mEffects){
		switch (mEffects) {
		case eEffectSoundSource.Button:
			PlayButtonSound ();
			break;
		case eEffectSoundSource.LevelFail:
			PlayLevelFail();
			break;
		case eEffectSoundSource.LevelComplete:
			PlayLevelComplete ();
			break;
		case eEffectSoundSource.Carchange:
			PlayCarchange();
			break;
		case eEffectSoundSource.Crash:
			PlayCarCrash ();
			break;
		case eEffectSoundSource.hit:
			PlayHit ();
			break;
		}
	}

	void PlayButtonSound(){
		_EffectsSoundssource.PlayOneShot (_ButtonSound);
	}

	void PlayLevelComplete(){
		_EffectsSoundssource.PlayOneShot (_LCSound);
	}

	void PlayLevelFail(){
		_EffectsSoundssource.PlayOneShot (_LFSound);
	}

	void PlayCarchange(){
		_EffectsSoundssource.PlayOneShot (_Carchange);
	}

	void PlayCarCrash(){
		// Random.Range with int arguments excludes the upper bound, so any element of the array
		// can be picked.
		_EffectsSoundssource.PlayOneShot (_CrashSounds[Random.Range(0,_CrashSounds.Length)]);
	}

	void PlayHit(){
		_EffectsSoundssource.PlayOneShot (_Hit[Random.Range(0,_Hit.Length)]);
	}
	#endregion
}
