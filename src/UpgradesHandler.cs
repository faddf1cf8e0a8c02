/*
 * Drives a gun selection screen. Next and Prev step a 1-based index over _Guns, and SetSelectedGun
 * swaps the visible model, shows one action button and fills the stat panel. Unlock state is kept
 * in StaticVariables.strUnlockedGun, one character per gun with '1' meaning unlocked. Buying,
 * sharing or reaching the video count sets that character through SetUnlockData and then re-runs
 * SetSelectedGun. Pointer events tilt and spin the gun parent while the base CanvasGroup fades out
 * and back in.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradesHandler : MonoBehaviour 
{
	/// <summary>
	/// Last pointer position; OnDrag moves it to the current position on each call, so each
	/// rotation uses only the movement since the previous event.
	/// </summary>
	private Vector3 _stPt = Vector3.zero;
	private Vector3 _edPt = Vector3.zero;
	private int Gunprice;
	public CanvasGroup _baseGroup;
	private bool isDrag = false;

	public GameObject obj_Next,Obj_Prev;
	public Transform _GunsParent;		
	public GameObject[] _Guns;

	/// <summary>
	/// iPrevGun is the gun currently shown, with 0 meaning none yet; both values are 1-based, so
	/// array slots are the index minus one.
	/// </summary>
	private int iPrevGun = 0,iSelectedGun = 1;
	private int video_2ndGun = 2,video_3rdGun = 5;
	public GameObject obj_Play,
					  obj_Buy,
					  obj_WatchVideo,
					  obj_sharetounlock;

	public Text txt_VideoCount,
				txt_Cost,
				txt_Name,
				txt_Accuracy,
				txt_FireRate,
				txt_Reloadtime,
				txt_BulletCount,
				txt_Zoom;

	public Image _Accuracy,
				 _FireRate,
				 _Reloadtime,
				 _BulletCount,
				 _Zoom;

	void OnEnable()
	{  
		iSelectedGun = StaticVariables.iSelectedGun;
		SetSelectedGun();
	}
	void Update()
	{
		// The unlock flag is a string polled each frame; setting it back to "false" makes the
		// refresh run once per request.
		if(StaticVariables.Unlockallguns == "true")
		{
			SetUnlockData();
			SetSelectedGun();
			StaticVariables.Unlockallguns = "false";
		}
	}
    /// <summary>
    /// Price is the gun number times a tier rate: guns 4–6 at 1500, 7–10 at 2500, 11–15 at 5000 and
    /// 16–20 at 10000. For example, gun 7 costs 17500 and gun 12 costs 60000. Outside 4–20 no
    /// branch matches and Gunprice is left as it was.
    /// </summary>
    void Setgunprice()
    {
	    if(iSelectedGun >= 4 && iSelectedGun <= 6)
	    {
	    	Gunprice = iSelectedGun*1500;
	    }
	    if(iSelectedGun >= 7 && iSelectedGun <= 10)
	    {
	    	Gunprice = iSelectedGun*2500;
	    }
	    if(iSelectedGun >= 11 && iSelectedGun <= 15)
	    {
	    	Gunprice = iSelectedGun*5000;
	    }
	    if(iSelectedGun >= 16 && iSelectedGun <= 20)
	    {
	    	Gunprice = iSelectedGun*10000;
	    }
    }

	public void OnButtonClick(string _btnName)
	{
		if(SoundsHandler.Instance)
		{
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
		}

		if(_btnName == "Next")
		{
			OnNextClick();

		}else if (_btnName == "Prev")
		{
			OnPrevClick();
		}
	}

	public void OnPointerEnter()
	{
		isDrag = true;

		_stPt = Input.mousePosition;
		_edPt = Input.mousePosition;
		_GunsParent.transform.eulerAngles = new Vector3(0,0,-10);

		if(_GunsParent.GetComponent<iTween>())
		{
			Destroy(_GunsParent.GetComponent<iTween>());
		}

		// Fades the base CanvasGroup from 1 to 0 over 0.25 s, with ChangeCanvasGroupValues
		// receiving each step.
		iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0f, 
											  "time",0.25f,
											  "onupdate","ChangeCanvasGroupValues",
											  "onupdatetarget",gameObject));
	}

	void ChangeCanvasGroupValues(float val)
	{
		_baseGroup.alpha = val;
	}

	public void OnPointerExit()
	{
		isDrag = false;
	
		if(_GunsParent.GetComponent<iTween>())
		{
			Destroy(_GunsParent.GetComponent<iTween>());
		}

		// Rotates the gun parent back to zero over 0.5 s, undoing both the -10 tilt and any drag
		// spin, while the group fades back in over 0.35 s.
		iTween.RotateTo(_GunsParent.gameObject,iTween.Hash("rotation",Vector3.zero,"time",0.5f));

		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f, 
											  "time",0.35f,
											  "onupdate","ChangeCanvasGroupValues",
											  "onupdatetarget",gameObject));
	}

    public void OnDrag()
    {
    	_edPt = Input.mousePosition;
    	Vector3 vDiff = (_edPt - _stPt);
    	_stPt = _edPt;

		// The horizontal pixel delta is scaled by Deg2Rad and halved, so a 20-pixel move gives
		// about 0.17; the sign is flipped before rotating about the world up axis.
		float rotX = vDiff.x * Mathf.Deg2Rad * 0.5f;

    	_GunsParent.transform.RotateAround(Vector3.up, -rotX);
    }

	private void OnNextClick()
	{
		// Stepping stops at 1 and at StaticVariables.iTotalGuns, so _Guns needs at least
		// iTotalGuns entries.
		if(iSelectedGun >= StaticVariables.iTotalGuns) return;

		iSelectedGun++;
		SetSelectedGun();
	}
	
	private void OnPrevClick()
	{
		if(iSelectedGun <= 1 ) return;

		iSelectedGun--;
		SetSelectedGun();
	}

	private void CheckNextPrevButton()
	{
		obj_Next.SetActive(true);
		Obj_Prev.SetActive(true);

		if(iSelectedGun == 1)
		{
			Obj_Prev.SetActive(false);
		}else if (iSelectedGun == StaticVariables.iTotalGuns)
		{
			obj_Next.SetActive(false);
		}
	}


	private void SetSelectedGun()
	{
		if(iPrevGun != 0)
		{	
			if(_Guns[iPrevGun-1].GetComponent<iTween>())
			{
				Destroy(_Guns[iPrevGun-1].GetComponent<iTween>());
			}

			_Guns[iPrevGun-1].SetActive(false);
		}

		_Guns[iSelectedGun-1].SetActive(true);

		if(_Guns[iSelectedGun-1].GetComponent<iTween>())
		{
			Destroy(_Guns[iSelectedGun-1].GetComponent<iTween>());
		}

		// The new gun pops in from zero scale to a uniform 16.85 over 0.5 s, with an overshooting
		// easeOutBack.
		_Guns[iSelectedGun-1].transform.localScale = Vector3.zero;
		iTween.ScaleTo(_Guns[iSelectedGun-1], iTween.Hash("scale", Vector3.one*16.85f,"time",0.5f,
														  "easetype",iTween.EaseType.easeOutBack));

		iPrevGun = iSelectedGun;

		// All four action buttons are hidden first, so exactly one is turned on below.
		obj_Play.SetActive(false);
		obj_Buy.SetActive(false);
		obj_WatchVideo.SetActive(false);
		obj_sharetounlock.SetActive(false);

		// Reads this gun's character in the unlock string. Only an unlocked gun is saved as
		// StaticVariables.iSelectedGun, so browsing locked guns keeps the last playable choice.
		if(StaticVariables.strUnlockedGun.Substring(iSelectedGun-1,1) == "1")
		{
			StaticVariables.iSelectedGun = iSelectedGun;
			obj_Play.SetActive(true);

		}else
		{
			// Guns up to 3 are never sold: gun 2 offers sharing and the others offer the video
			// button.
			if(iSelectedGun <= 3)
			{
					if(iSelectedGun == 2)
				    {
				     	obj_sharetounlock.SetActive(true);
				    }
				    else
				    {
				    	obj_WatchVideo.SetActive(true);
				    }

				// Shows the videos still needed as video_3rdGun minus the count stored under
				// VideoForGun_<n>; for example, 5 - 2 = 3.
				txt_VideoCount.text = "" + (video_3rdGun - PlayerPrefs.GetInt("VideoForGun_"+iSelectedGun));
			}else
			{
				obj_Buy.SetActive(true);
				Setgunprice();
				txt_Cost.text = "" + Gunprice;	
			}
		}

		SetSelectedGunDetails();
		CheckNextPrevButton();
	}

	void SetSelectedGunDetails()
	{
		// Without a CommonUIHandler the stat panel keeps whatever the previous gun showed.
		if(CommonUIHandler.Instance == null) return;

		txt_Name.text = ""+ CommonUIHandler.Instance._gunDetails[iSelectedGun-1].Name;
		txt_Accuracy.text = ""+ CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iAccuracy + "%";
		txt_FireRate.text = ""+ CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iFireRate + "%";
		txt_Reloadtime.text = ""+ CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iReloadtime + "%";
		txt_BulletCount.text = ""+ CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iBulletCount + "%";
		// Division binds before concatenation, so a zoom of 250 prints "2.5".
		txt_Zoom.text = ""+ CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iZoom/100f ;

		// Each fill amount is the stat over a fixed divisor: 100 for the percentage stats, 23 for
		// bullet count and 475 for zoom. For example, accuracy 80 fills 0.8.
		_Accuracy.fillAmount = CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iAccuracy / 100f;
		_FireRate.fillAmount = CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iFireRate / 100f;
		_Reloadtime.fillAmount = CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iReloadtime / 100f;
		_BulletCount.fillAmount = CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iBulletCount / 23f;
		_Zoom.fillAmount = CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iZoom / 475f;
	}


	public void OnWatchVideo()
	{
		// The callback runs after the ad. On success the per-gun counter in PlayerPrefs grows by
		// one, and gun 3 unlocks once the counter reaches video_3rdGun.
		AdManager.instance.ShowRewardVideoWithCallback((bool result) => {
			if(result)
			{
				PlayerPrefs.SetInt("VideoForGun_"+iSelectedGun,PlayerPrefs.GetInt("VideoForGun_"+iSelectedGun) + 1);
				obj_WatchVideo.SetActive(true);
				txt_VideoCount.text = "" + (video_3rdGun - PlayerPrefs.GetInt("VideoForGun_"+iSelectedGun));					

				if(iSelectedGun == 3 && PlayerPrefs.GetInt("VideoForGun_"+iSelectedGun) >= video_3rdGun)
				{
					SetUnlockData();
					SetSelectedGun();
				}				
			}
		});
	}
	
	public void OnBuyClick()
	{
		Setgunprice();
		// With enough coins the price is deducted and the gun unlocked; otherwise control passes
		// to AdManager.BuyItem and nothing is unlocked here.
		if(StaticVariables.iTotalCoins >= Gunprice)
		{
			OnBuySuccess();
		}else
		{	
			AdManager.instance.BuyItem(1,true,null);
		}
		Debug.Log("STORE");
	}

	public void Sharetounlock()
	{
			AdManager.instance.fbshare();
			// The unlock runs on a fixed one-second timer after fbshare is called, independent of
			// any share result.
			Invoke("shareunlockgun",1f);
	}

	/// <summary>
	/// Counts views the same way as OnWatchVideo, but refreshes the screen after every successful
	/// view instead of only on unlock.
	/// </summary>
	private void OnVideoWatchSuccess(eBUTTON_CALL_STATE mState)
	{
		AdManager.instance.ShowRewardVideoWithCallback((bool result) => {
			if(result)
			{
				PlayerPrefs.SetInt("VideoForGun_"+iSelectedGun,PlayerPrefs.GetInt("VideoForGun_"+iSelectedGun) + 1);
					
				if(iSelectedGun == 3 && PlayerPrefs.GetInt("VideoForGun_"+iSelectedGun) >= video_3rdGun)
				{
					SetUnlockData();
				}
				Debug.Log("SELECTED GUN ::" + iSelectedGun + "::VIDEO::" + PlayerPrefs.GetInt("VideoForGun_"+iSelectedGun));
				SetSelectedGun();
			}
		});
	}

	private void shareunlockgun()
	{       
		    
			obj_sharetounlock.SetActive(false);
			SetUnlockData();
			SetSelectedGun();
	
	}

	private void OnBuySuccess()
	{	
		Setgunprice();
		StaticVariables.iTotalCoins -= Gunprice;
		SetUnlockData();
		SetSelectedGun();
	}

	void SetUnlockData()
	{
		// Rebuilds the unlock string with this gun's character set to '1'; for gun 3, "1100"
		// becomes "1110". The string must be at least iSelectedGun characters long.
		char[] _val = StaticVariables.strUnlockedGun.ToCharArray();
		_val[iSelectedGun-1] = '1';
		StaticVariables.strUnlockedGun = "";
		StaticVariables.strUnlockedGun = new string(_val);
	}	
}
