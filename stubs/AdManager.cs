// Stand-in for the ad, purchase, sharing and leaderboard services: there are none here. A reward video
// plays to its end at once; the store always answers unpaid.
using UnityEngine;

public class AdManager {

	public static AdManager instance = new AdManager();

	public enum PageType { InGame, PreLF, LF, LC }
	public enum RewardType { Coins }
	public delegate void RewardVideoCallback(bool result);

	public void RunActions(PageType page, int level, int value){
		Debug.Log("[ads] " + page + " " + level);
	}

	public void ShowLCMoreGames(){
		Debug.Log("[ads] more games shown");
	}

	public void HideLCMoreGames(){
		Debug.Log("[ads] more games hidden");
	}

	public void fbshare(){
		Debug.Log("[share] shared");
	}

	public void SubmitScore(int score){
		Debug.Log("[leaderboard] " + score);
	}

	public void ShowRewardVideoWithCallback(RewardVideoCallback callback){
		Debug.Log("[ads] reward video watched");
		callback(true);
	}

	public void ShowRewardVideo(int amount, RewardType type){
		Debug.Log("[ads] reward video watched: " + amount + " " + type);
		StaticVariables.iTotalCoins += amount;
	}

	public void BuyItem(int item, bool consumable, RewardVideoCallback callback){
		Debug.Log("[store] item " + item + " not bought");
		if (callback != null) {
			callback(false);
		}
	}
}
