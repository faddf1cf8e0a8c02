/*
 * Each time the object is enabled, fills its own Text with the more-games string from
 * ExternalInterfaceHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateMoregamesCount : MonoBehaviour {
	
	private Text _CountText;
	
	void OnEnable()
	{
		if(_CountText == null)
		{
			_CountText = GetComponent<Text>();
		}
		
		_CountText.text = "" + ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.MoreGames);
	}
}
