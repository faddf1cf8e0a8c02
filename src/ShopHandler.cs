/*
 * Drives a three-tab shop panel whose pages are Store (1), Cash (2) and Gem (3), tracked in
 * iSelectedPage. On enable it fills every price label from ExternalInterfaceHandler and then shows
 * the current page. Button presses arrive as names in OnButtonClick, which locks input, chooses a
 * page or action, and runs it 0.15 s later through Invoke. SetSelectedPage then redraws the
 * panels, tabs and arrows and opens input again.
 */
using UnityEngine;

public class ShopHandler : MonoBehaviour {
	#region GameObjects
	public GameObject obj_StoreSelected;
	public GameObject obj_StoreUnselected;
	public GameObject obj_CashSelected;
	public GameObject obj_CashUnselected;
	public GameObject obj_GemsSelected;
	public GameObject obj_GemsUnselected;
	public GameObject obj_Store;
	public GameObject obj_Cash;
	public GameObject obj_Gem;
	public GameObject obj_Prev;
	public GameObject obj_Next;
	#endregion

	#region UI Elements
	[Header("STORE")]
	public UnityEngine.UI.Text txt_Levels_Buy;
	public UnityEngine.UI.Text txt_Vehicles_Buy;
	public UnityEngine.UI.Text txt_LevelsVehicles_Buy;
	public UnityEngine.UI.Text txt_NoAds_Buy;

	[Header("GEMs")]
	public UnityEngine.UI.Text txt_Gem_1;
	public UnityEngine.UI.Text txt_Gem_2;
	public UnityEngine.UI.Text txt_Gem_3;

	[Header("GECASH")]
	public UnityEngine.UI.Text txt_Cash_1;
	public UnityEngine.UI.Text txt_Cash_2;
	public UnityEngine.UI.Text txt_Cash_3;
	#endregion
	/// <summary>
	/// Page index: 1 Store, 2 Cash, 3 Gem. Any other value leaves every panel hidden, every tab
	/// unselected and both arrows shown.
	/// </summary>
	public int iSelectedPage = 1;
	#region Mono Behaviours
	/// <summary>
	/// Input gate. Each handled press clears it and SetSelectedPage sets it again, so presses made
	/// during the 0.15 s delay are dropped.
	/// </summary>
	bool isTouch = true;

	void OnEnable(){
		SetData_Store ();
		SetData_Gem ();
		SetData_Cash ();
		SetSelectedPage ();
	}

	/// <summary>
	/// Starts with all panels hidden and all tabs unselected, then turns on only the chosen page.
	/// For pages 1 to 3, exactly one tab looks selected.
	/// </summary>
	public void SetSelectedPage(){
		obj_Store.SetActive (false); 
		obj_Cash.SetActive (false);
		obj_Gem.SetActive (false);
		obj_StoreSelected.SetActive (false);
		obj_CashSelected.SetActive (false);
		obj_GemsSelected.SetActive (false);
		obj_StoreUnselected.SetActive (true);
		obj_CashUnselected.SetActive (true);
		obj_GemsUnselected.SetActive (true);
		if (iSelectedPage == 1) {
			obj_StoreSelected.SetActive (true);
			obj_StoreUnselected.SetActive (false);
			obj_Store.SetActive (true);
		} else if (iSelectedPage == 3) {
			obj_GemsSelected.SetActive (true);
			obj_GemsUnselected.SetActive (false);
			obj_Gem.SetActive (true);
		} else if (iSelectedPage == 2) {
			obj_CashSelected.SetActive (true);
			obj_CashUnselected.SetActive (false);
			obj_Cash.SetActive (true);
		}
		isTouch = true;
		CheckForNextPrev ();
	}

	/// <summary>
	/// Names not listed here change nothing and leave input open. Invoke finds its target by name,
	/// so each delay string must match a method name exactly.
	/// </summary>
	public void OnButtonClick(string btnName){
		if (!isTouch) {
			return;
		}
		if (btnName == "Prev") {
			isTouch = false;
			Invoke("OnPrev",0.15f);
		}
		else if(btnName == "Next"){
			isTouch = false;
			Invoke("OnNext",0.15f);
		}
		else if(btnName == "Store"){
			isTouch = false;
			iSelectedPage = 1;
			Invoke("SetSelectedPage",0.15f);
		}
		else if(btnName == "Gem"){
			isTouch = false;
			iSelectedPage = 3;
			Invoke("SetSelectedPage",0.15f);
		}
		else if(btnName == "Cash"){
			isTouch = false;
			iSelectedPage = 2;
			Invoke("SetSelectedPage",0.15f);
		}
		else if(btnName == "Back"){
			// Input stays locked after Back until SetSelectedPage runs again, which OnEnable does
			// the next time the panel is shown.
			isTouch = false;
			print("CLOSE");
			Invoke("OnClose",0.15f);
		}
	}

	void OnClose(){
		print("CLOSEEEEEE");
		CommonUIHandler.Instance.CloseStorePage ();
	}
	void OnPrev(){
		if (iSelectedPage <= 1) {
			return;
		}
		iSelectedPage--;
		SetSelectedPage ();
	}

	void OnNext(){
		// At the last page nothing is redrawn, so input has to be reopened here.
		if (iSelectedPage >= 3) {
			isTouch = true;
			return;
		}
		iSelectedPage++;
		SetSelectedPage ();
	}

	/// <summary>
	/// Example: page 1 hides Prev, page 3 hides Next, and page 2 shows both arrows.
	/// </summary>
	void CheckForNextPrev(){
		obj_Prev.SetActive (true);
		obj_Next.SetActive (true);
		if (iSelectedPage == 1) {
			obj_Prev.SetActive (false);
		} else if (iSelectedPage == 3) {
			obj_Next.SetActive (false);
		}
	}
	#endregion

	#region Class Methods
	/// <summary>
	/// Each label is filled only if it is assigned in the inspector. Prefixing "" turns the
	/// returned value into text, and a null result shows as an empty label.
	/// </summary>
	void SetData_Store(){
		if (txt_Levels_Buy) {
			txt_Levels_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons (IAP_BUY_ITEM_TYPE.LEVELS);
		}
		if (txt_LevelsVehicles_Buy) {
			txt_LevelsVehicles_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons (IAP_BUY_ITEM_TYPE.BOTH);
		}
		if (txt_Vehicles_Buy) {
			txt_Vehicles_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons (IAP_BUY_ITEM_TYPE.VECHICLE);
		}
		if (txt_NoAds_Buy) {
			txt_NoAds_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons (IAP_BUY_ITEM_TYPE.NONE);
		}
	}

	/// <summary>
	/// Same pattern as SetData_Store: the LEVELS, BOTH and VECHICLE prices go to the first, second
	/// and third label.
	/// </summary>
	void SetData_Gem(){
		if (txt_Gem_1) {
			txt_Gem_1.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons (IAP_BUY_ITEM_TYPE.LEVELS);
		}
		if (txt_Gem_2) {
			txt_Gem_2.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons (IAP_BUY_ITEM_TYPE.BOTH);
		}
		if (txt_Gem_3) {
			txt_Gem_3.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons (IAP_BUY_ITEM_TYPE.VECHICLE);
		}
	}

	void SetData_Cash(){
		if (txt_Cash_1) {
			txt_Cash_1.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons (IAP_BUY_ITEM_TYPE.LEVELS);
		}
		if (txt_Cash_2) {
			txt_Cash_2.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons (IAP_BUY_ITEM_TYPE.BOTH);
		}
		if (txt_Cash_3) {
			txt_Cash_3.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons (IAP_BUY_ITEM_TYPE.VECHICLE);
		}
	}
	#endregion
}
