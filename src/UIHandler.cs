/*
 * Runs the in-level HUD and its popups: the opening free-bullets offer, the help and task pages,
 * pause, the pre-fail countdown, and the animated fail and complete screens. OnButtonClick routes
 * buttons by StaticVariables.mGameState. The popup methods set that state to None while a screen
 * animates, and to GamePlay, LevelWin or LevelFail when input should count. Rewards come from
 * Showtaskpage (levelreward) and OnHeadShot (headshotCount) and are added to
 * StaticVariables.iTotalCoins by the end screens. Pauses set Time.timeScale to 0, and resuming
 * sets it back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIHandler : MonoBehaviour {

	public static UIHandler Instance;
	public GameObject Helpimage;
	public GameObject obj_LF;
	public GameObject obj_LC;
	public GameObject obj_Pause;
	public GameObject obj_Taskpopup;
	public GameObject obj_Prelclfailpage;
	public GameObject obj_giftbox;
	public GameObject freebulletspopup;
	public GameObject closebulletbtn;
	/// <summary>
	/// While true, Update drains the pre-fail countdown circle each frame.
	/// </summary>
	private bool prelvlavtive;
	/// <summary>
	/// Awake and OnEnable publish this object as Instance; OnDisable clears it so no stale
	/// reference stays behind.
	/// </summary>
	void Awake(){
		Instance = this;
	}

	void OnEnable(){
		if (Instance == null) {
			Instance = this;
		}
	}

	void OnDisable(){
		if (Instance) {
			Instance = null;
		}
	}
	public GameObject obj_headshotText;
	public Image _PlayerHeathProgressBar;

	/// <summary>
	/// Filled by Levelfailpage or ShowLevelComplete before the matching animation coroutine reads
	/// them.
	/// </summary>
	int levelScore;
	int headshotScore;
	int TotalScore;
	int headshotCount;
	#region LevelComplete
	[Header("LEVEL COMPLETE")]
	public CanvasGroup _LCBg;
	public Text _LC_LReward;
	public Text _LC_HReward;
	public Text _LC_TReward;
	public Text  _Mission;
	public Text  _LC_App;
	#endregion

	#region GamePause
    [Header("Game Pause")]
    public CanvasGroup _PAUSEBg;
	public Text  Sound_text;
    #endregion

	#region TaskPage
	[Header("TaskPage")]
	public CanvasGroup _TaskBg;
	public Text Tasktext;
	public Text Tasknum;
	public Text lvldifficult;
	public Text lvlreward;
	public Text lvlrequied;
	/// <summary>
	/// Set by Showtaskpage and used as the level part of the completion reward. It stays 0 if the
	/// task page is never shown.
	/// </summary>
	private int levelreward;
	#endregion

	#region prelevelfailpage
	[Header("PrelvlfailPage")]
	public Image Colorciecle;
	#endregion

	#region LevelFail
	[Header("LEVEL FAIL")]
	public CanvasGroup _LFBg;
	public Text _LF_LReward;
	public Text _LF_HReward;
	public Text _LF_TReward;
	public Text _LF_Reason;
	#endregion

	#region PlayArea
	[Header("PLAY AREA")]
	public Text _TargetText;
	public Text _Targetmission;
	public Image img_AimPointer;
	public GameObject obj_InGameUI;

	#endregion

	#region Mono Behaviours
	// Use this for initialization
	void Start () {
		print(StaticVariables.iCurrentLevel + "................Lvlvl");
		// The free-bullets popup opens at once, and its close button can appear 4 s later.
		freebulletspopup.SetActive(true); Invoke("activebulletclosebtn",4);
		SetStartData ();
		AdManager.instance.RunActions (AdManager.PageType.InGame, 1,0);
		AdManager.instance.HideLCMoreGames ();
		prelvlavtive = false;
		if (StaticVariables.iSoundStatus == 1) {
			if(SoundsHandler.Instance){
				SoundsHandler.Instance.OnChangeBGSound (eBGSoundSource.GamePlay);
			}
			// Startsound forces the status to 0 and then toggles it, so sound ends up fully on:
			// listener volume 1, music source 0.5.
			Startsound ();
		}
	}
	void activebulletclosebtn()
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, so the close button
		// appears only when the key holds exactly "false".
		if (PlayerPrefs.GetString(StaticVariables.reloadvideo) == "false")
		{
			closebulletbtn.SetActive(true);
		}
		else
		{
			print("");
		}
	}
	public void Claimbullets()
	{
		// Nothing happens unless the reward video reports success. Level 1 shows the help image
		// for 4 s before the task page; other levels go straight to the task page. SetStartData
		// runs again, which also sets the state back to GamePlay.
		AdManager.instance.ShowRewardVideoWithCallback(new AdManager.RewardVideoCallback((result) =>
			{
				if (result)
				{
					if (StaticVariables.iCurrentLevel!=1)
					{
						Showtaskpage();
					}
					else
					{
						Helpimage.SetActive(true);
						Invoke("closehelp",4);
					}
					freebulletspopup.SetActive(false);
					PlayerPrefs.SetString(StaticVariables.reloadvideo, "true");
					SetStartData();
				}
			}));
	}
	/// <summary>
	/// Same flow as a successful claim, but without the reward or the stored flag.
	/// </summary>
	public void Closebuttlerpopup()
	{
		if (StaticVariables.iCurrentLevel!=1)
		{
			Showtaskpage();
		}
		else
		{
			Helpimage.SetActive(true);
			Invoke("closehelp",4);
		}
		freebulletspopup.SetActive(false);
	}
	void closehelp()
	{
		Helpimage.SetActive(false);
		Showtaskpage();
	}
	// Update is called once per frame
	void Update () {
		// Drains 0.0035 per frame, which does not depend on time scale. A full circle takes about
		// 286 frames, close to 4.8 s at 60 fps. Levelfailpage clears the flag, so the fail page
		// opens once.
		if(prelvlavtive)

        {
           

            Colorciecle.fillAmount -= 0.0035f;
            if (Colorciecle.fillAmount==0)
            {

                Levelfailpage();
            }
        }

    }

	/// <summary>
	/// Names that do not match the current state do nothing. The button click sound still plays for
	/// every press while SoundsHandler exists.
	/// </summary>
	public void OnButtonClick(string _btnName){
		switch (StaticVariables.mGameState) {
		case eGameState.GamePlay:
			if (_btnName == "Retry") {
				// Time scale is set back to 1 before leaving, because pause and the task page stop
				// time.
				Time.timeScale = 1;
					AdManager.instance.RunActions (AdManager.PageType.LF,StaticVariables.iCurrentLevel,0);
					SceneManager.LoadScene ("LoadingScene");
			} else if (_btnName == "Sound") {
				Time.timeScale = 1;
				if(SoundsHandler.Instance)
					SoundsHandler.Instance.ChangeSoundState();
				// Invoke runs on scaled time, which is why the time scale was reset above. The
				// label names the action the next press will take: status 0 shows "Sound On".
				Invoke("checkForSoundButtons",0.1f);
			}else if (_btnName == "Home") {
				Time.timeScale = 1;
				OnHome();
			}
			break;
		case eGameState.LevelWin:
			if (_btnName == "Share") {
				AdManager.instance.fbshare ();
			} else if (_btnName == "Next") {
				OnNext ();
			}	else if (_btnName == "freecoins") {
				print ("Free Coins");
				AdManager.instance.ShowRewardVideo(1000,AdManager.RewardType.Coins);
			}
			break;
		case eGameState.LevelFail:
			if (_btnName == "Retry") {
				OnRetry ();
			} else if (_btnName == "Home") {
				OnHome ();
			} else if (_btnName == "freecoins") {
				AdManager.instance.ShowRewardVideo(1000,AdManager.RewardType.Coins);
			}
			break;
		}
		if (SoundsHandler.Instance){

			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
		}
	}

    void checkForSoundButtons()
    {
        if (StaticVariables.iSoundStatus==0)
        {
            Sound_text.text = "Sound On";
        } else

        {
            Sound_text.text = "Sound Off";
        }
    }
	#endregion

	#region Button Methods
	void OnRetry(){
		StaticVariables.isShowGuns = true;

		SceneManager.LoadScene ("MenuScene");
	}

	/// <summary>
	/// At levels 2 to 4, while the gun5unlocked flag holds "false", a gift box is offered, and
	/// after 6 s the game goes to the menu regardless. In all other cases the menu loads at once.
	/// </summary>
	void OnNext(){
		StaticVariables.isShowGuns = true;
		AdManager.instance.HideLCMoreGames ();
		if(PlayerPrefs.GetString(StaticVariables.gun5unlocked)=="false")
		{
			if(StaticVariables.iCurrentLevel==2|| StaticVariables.iCurrentLevel==3|| StaticVariables.iCurrentLevel==4)
			{
				print("gun unlock");
				obj_giftbox.SetActive(true);
				Invoke("closegiftbox", 6);
				
			}
			else
			{
				
				SceneManager.LoadScene ("MenuScene");
			}
		}
		else
		{
			SceneManager.LoadScene ("MenuScene");
		}
	}

	void OnHome(){
		SceneManager.LoadScene ("MenuScene");
	}

	/// <summary>
	/// The None state blocks buttons while the countdown circle drains; Update calls Levelfailpage
	/// when it empties.
	/// </summary>
	public void ShowLevelFail(){
		StaticVariables.mGameState = eGameState.None;
		obj_Prelclfailpage.SetActive (true);
		prelvlavtive = true;
		AdManager.instance.RunActions (AdManager.PageType.PreLF,StaticVariables.iCurrentLevel,0);

	}
	public void Watchandcontinue()
        {
		print ("watch and Continue");
		// The level is reloaded only when the reward video reports success.
		AdManager.instance.ShowRewardVideoWithCallback(new AdManager.RewardVideoCallback((result) =>
			{
				if (result){
					SceneManager.LoadScene ("LoadingScene");
				}
		}));
        }
	public void Levelfailpage()
        {
       
            StaticVariables.mGameState = eGameState.None;
        prelvlavtive = false;
        obj_Prelclfailpage.SetActive (false);
		// Level pay is 100 per level, capped at 1000, plus 100 per headshot. Example: level 12
		// with 3 headshots gives 1000 + 300 = 1300 coins.
		levelScore = StaticVariables.iCurrentLevel * 100;
		if(levelScore >1000){
			levelScore = 1000;
		}
		headshotScore = headshotCount * 100;
		TotalScore = levelScore + headshotScore;
		StaticVariables.iTotalCoins += TotalScore;
		AdManager.instance.ShowLCMoreGames ();
		AdManager.instance.RunActions (AdManager.PageType.LF,StaticVariables.iCurrentLevel,0);
		StartCoroutine(LFAnimation());
    }



    public void ShowLevelComplete(){
		StaticVariables.mGameState = eGameState.None;



		// Uses the task-page reward plus 500 per headshot. Example: level 5 sets levelreward to
		// 12500, so 2 headshots give 13500 coins.
		levelScore = levelreward;
		headshotScore = headshotCount * 500;
		TotalScore = levelScore + headshotScore;
		StaticVariables.iTotalCoins += TotalScore;
		AdManager.instance.RunActions (AdManager.PageType.LC,StaticVariables.iCurrentLevel,0);
		AdManager.instance.ShowLCMoreGames ();
		AdManager.instance.SubmitScore (StaticVariables.iTotalCoins);
		StartCoroutine(LCAnimation());
	}

	public void OnHeadShot(){
		headshotCount ++;
		// Resets the text to 150 below the anchor, at scale 0 and full alpha, so repeated
		// headshots restart the effect.
		obj_headshotText.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, -150, 0);
		obj_headshotText.transform.localScale = Vector3.zero;
		obj_headshotText.GetComponent<CanvasGroup>().alpha = 1;
		// The text pops in with an elastic scale over 1 s, rises 500 in local space after 1 s, and
		// fades over 3 s after 1.5 s. The fade calls headShotFade on this object.
		iTween.ScaleTo(obj_headshotText,iTween.Hash("scale",Vector3.one ,"time",1f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.ValueTo (obj_headshotText,iTween.Hash ("from", 1f, "to", 0f, "time", 3f,"delay",1.5f, "easetype", iTween.EaseType.linear, "onupdate", "headShotFade", "onupdatetarget",gameObject));
		iTween.MoveTo (obj_headshotText, iTween.Hash ("y", obj_headshotText.GetComponent<RectTransform> ().anchoredPosition.y + 500, "time", 3f,"delay",1f, "easetype", iTween.EaseType.linear,"islocal",true));
	}


	void headShotFade (float val){
		obj_headshotText.GetComponent<CanvasGroup>().alpha = val;
	}

	public void PlayerGetHit(int health){
		// Health is taken as out of 100: 50 fills half the bar.
		_PlayerHeathProgressBar.fillAmount = (float)health / 100;
		BleedBehavior.BloodAmount = 0.6f;
	}
	IEnumerator LCAnimation(){
		if (SoundsHandler.Instance)
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.LevelComplete);
		
		obj_LC.SetActive (true);
		_Mission.text = "Mission "+ StaticVariables.iCurrentLevel +" Completed..!!";
		_LC_App.text = "Excellent..!!";
		UpdateLCFade (0);
		UpdateLCReward (0);
		UpdateLCHeadsotReward (0);
		UpdateLCTotalReward (0);
		// The next level is unlocked only when the player beats the highest unlocked level and
		// more levels exist.
		if (StaticVariables.iCurrentLevel == StaticVariables.iUnlockLevels && StaticVariables.iTotalLevels > StaticVariables.iUnlockLevels) {
			StaticVariables.iUnlockLevels++;
		}
		yield return new WaitForSeconds (0);
		iTween.ValueTo (gameObject,iTween.Hash ("from", 0f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLCFade", "onupdatetarget",gameObject));
		// The background fades in over 0.5 s. The three counts start 0.35 s in, staggered by 0.25
		// s, and each runs 0.5 s. The state turns LevelWin 1.45 s in, after which the buttons
		// respond.
		yield return new WaitForSeconds (0.35f);
		iTween.ValueTo (gameObject,iTween.Hash ("from", 0, "to", levelScore, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLCReward", "onupdatetarget",gameObject));
		iTween.ValueTo (gameObject,iTween.Hash ("from", 0, "to", headshotScore, "time", 0.5f,"delay",0.25f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLCHeadsotReward", "onupdatetarget",gameObject));
		iTween.ValueTo (gameObject,iTween.Hash ("from", 0, "to", TotalScore, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLCTotalReward", "onupdatetarget",gameObject));
		yield return new WaitForSeconds (1.1f);
		StaticVariables.mGameState = eGameState.LevelWin;
	}


	public void Gun5claim()
	{
		AdManager.instance.ShowRewardVideoWithCallback(new AdManager.RewardVideoCallback((result) =>
			{
				if (result)
				{
					// Sets the fifth character of the unlock string to '1', so the string must be
					// at least five characters long.
					char[] cValue = StaticVariables.strUnlockedGun.ToCharArray();
					cValue[4] = '1';
					StaticVariables.strUnlockedGun = string.Empty;
					StaticVariables.strUnlockedGun = new string(cValue);
					obj_giftbox.SetActive(false);
					PlayerPrefs.SetString(StaticVariables.gun5unlocked, "true");
					SceneManager.LoadScene("MenuScene");
				}
			}));
	}
	public void closegiftbox()
	{
		SceneManager.LoadScene("MenuScene");
	}
	void UpdateLCFade(float Val){
		_LCBg.alpha = Val;
	}

	void UpdateLCReward(int Val){
		_LC_LReward.text = "" + Val;
	}
	void UpdateLCHeadsotReward(int Val){
		_LC_HReward.text = "" + Val;
	}
	void UpdateLCTotalReward(int Val){
		_LC_TReward.text = "" + Val;
	}

    /// <summary>
    /// Same timing as LCAnimation, but it shows the death reason and ends in the LevelFail state.
    /// </summary>
    IEnumerator LFAnimation(){
		if (SoundsHandler.Instance)
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.LevelFail);
		
		obj_LF.SetActive (true);
		_LF_Reason.text = "" +  StaticVariables.str_DeathReason;
		UpdateLFFade (0);
		UpdateLFReward (0);
		UpdateLFHeadsotReward (0);
		UpdateLFTotalReward (0);

		yield return new WaitForSeconds (0);
		iTween.ValueTo (gameObject,iTween.Hash ("from", 0f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLFFade", "onupdatetarget",gameObject));
		yield return new WaitForSeconds (0.35f);
		iTween.ValueTo (gameObject,iTween.Hash ("from", 0, "to", levelScore, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLFReward", "onupdatetarget",gameObject));
		iTween.ValueTo (gameObject,iTween.Hash ("from", 0, "to", headshotScore, "time", 0.5f,"delay",0.25f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLFHeadsotReward", "onupdatetarget",gameObject));
		iTween.ValueTo (gameObject,iTween.Hash ("from", 0, "to", TotalScore, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLFTotalReward", "onupdatetarget",gameObject));
		yield return new WaitForSeconds (1.1f);
		StaticVariables.mGameState = eGameState.LevelFail;
	}

	void UpdateLFFade(float Val){
		_LFBg.alpha = Val;
	}

	void UpdateLFReward(int Val){
		_LF_LReward.text = "" + Val;
	}
	void UpdateLFHeadsotReward(int Val){
		_LF_HReward.text = "" + Val;
	}
	void UpdateLFTotalReward(int Val){
		_LF_TReward.text = "" + Val;
	}
	#endregion

	#region 
	void SetStartData(){
		_TargetText.text = "" + LevelData.Instance._targetText;
		_Targetmission.text ="Mission: " + StaticVariables.iCurrentLevel;
		// Copies the level's target count into GameManager and opens gameplay input.
		GameManager._instance.mi_totalTargetToHit = LevelData.Instance.iTotalTarget;
		StaticVariables.mGameState = eGameState.GamePlay;
	}
	#endregion

#region lvlstarts
	void Showtaskpage()
        {
		obj_Taskpopup.SetActive(true);
		// Reward tiers: levels 1–3 pay 1500 per level, 4–6 pay 2500, 7–10 pay 3500 and 11–15 pay
		// 5000. Levels above 15 fall back to 1500. Example: level 8 gives 8 × 3500 = 28000.
		levelreward = StaticVariables.iCurrentLevel*1500;
		if (StaticVariables.iCurrentLevel >= 4 && StaticVariables.iCurrentLevel <= 6)
		{
			levelreward = StaticVariables.iCurrentLevel * 2500;
		}
		if (StaticVariables.iCurrentLevel >= 7 && StaticVariables.iCurrentLevel <= 10)
		{
			levelreward = StaticVariables.iCurrentLevel * 3500;
		}
		if (StaticVariables.iCurrentLevel >= 11 && StaticVariables.iCurrentLevel <= 15)
		{
			levelreward = StaticVariables.iCurrentLevel * 5000;
		}
		Tasktext.text = ""+LevelData.Instance._targetText;
		Tasknum.text = "Mission - " + StaticVariables.iCurrentLevel;
		lvldifficult.text = "Difficulty : "+ MenuHandler.status;
				lvlreward.text =  "" + levelreward;
		// Indexes _levelDetails by level minus 1, so the level must be between 1 and the array
		// length.
		print(CommonUIHandler.Instance._levelDetails[StaticVariables.iCurrentLevel-1]._ReqFireRate + "StaticVariables.iCurrentLevel" + (StaticVariables.iCurrentLevel-1));
        // Time stays stopped until CloseTaskpopup restores it.
        Time.timeScale = 0;

    }

	void Stopgame()
        {
        Time.timeScale = 0;
    }
	#endregion

	public void SetAimPointerVisibility (bool isVisible){
		img_AimPointer.enabled = isVisible;
	}
	public void SetInGameUIVisibility(bool isVisible){
		obj_InGameUI.SetActive (isVisible);
	}

	public void CloseTaskpopup() {
        obj_Taskpopup.SetActive(false);
        Time.timeScale = 1;
    }
	void Startsound()
        {
        if (!SoundsHandler.Instance) return;
        StaticVariables.iSoundStatus = 0;
        SoundsHandler.Instance.ChangeSoundState();
    }


    #region pause
    public void ShowPausepage()
        {
        obj_Pause.SetActive(true);
        Time.timeScale = 0;
    }

    public void Closepause()
        {
        obj_Pause.SetActive(false);
        Time.timeScale = 1;
    }
    #endregion
 }
