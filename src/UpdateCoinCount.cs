/*
 * Shows the coin total, or the diamond total when isDiamond is set, from StaticVariables in a UI
 * Text, rewriting it only when that total changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateCoinCount : MonoBehaviour 
{
	public Text _CoinText;
	public bool isDiamond = false;
	private int currentCoinVal = -1; 

	void Awake()
	{
		// Falls back to a Text on the same object when none is assigned.
		if(_CoinText == null)
		{
			_CoinText = GetComponent<Text>();
		}

		currentCoinVal = StaticVariables.iTotalCoins;
		if(isDiamond)
		{
			currentCoinVal = StaticVariables.iTotalDiamond;
		}
		_CoinText.text = "" + currentCoinVal; 
	}

	void Update () 
	{	
		if(isDiamond)
		{
			if(currentCoinVal != StaticVariables.iTotalDiamond )
			{
				currentCoinVal = StaticVariables.iTotalDiamond;
				_CoinText.text = "" + currentCoinVal;
			}			
		}else
		{
			if(currentCoinVal != StaticVariables.iTotalCoins )
			{
				currentCoinVal = StaticVariables.iTotalCoins;
				_CoinText.text = "" + currentCoinVal;
			}			
		}
	}
}
