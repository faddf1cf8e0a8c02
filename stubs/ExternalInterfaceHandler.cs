// Stand-in for the native store and cross-promotion bridge: a small price list and a small list of
// cross-promoted games.
public enum IAP_BUY_ITEM_TYPE { NONE, LEVELS, VECHICLE, BOTH }
public enum eBUTTON_CALL_STATE { MoreGames }

public class ExternalInterfaceHandler {

	public static ExternalInterfaceHandler Instance = new ExternalInterfaceHandler();

	string[] prices = { "$0.99", "$1.99", "$2.99", "$3.99" };
	string[] moreGames = { "Sniper Strike", "Army Commando", "City Racer" };

	public string getStringForBuyButtons(IAP_BUY_ITEM_TYPE item){
		return prices[(int)item];
	}

	public string getStringForPopUps(eBUTTON_CALL_STATE state){
		return "" + moreGames.Length;
	}
}
