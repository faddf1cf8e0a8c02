/*
 * Drives the menu scene in-process through Game and checks what it shows. Menu starts the game,
 * lets 0.1 s pass and returns the gun page. Each test then calls button and pointer handlers,
 * advances time with Game.Wait so fades, polls and delays can finish, and reads labels, shown
 * objects and the StaticVariables totals that the menu and tests share.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu: UpgradesHandler, ShopHandler, UpdateCoinCount, UpdateMoregamesCount, TitleEyeEffect.
public class MenuTests {

	/// <summary>
	/// The 0.1 s wait lets the menu's start-up run before any label is read.
	/// </summary>
	static UpgradesHandler Menu(){
		Game.Start();
		Game.Wait(0.1f);
		return Game.Get<UpgradesHandler>("UpgradesHandler");
	}

	/// <summary>
	/// strUnlockedGun has one character per gun and '1' means unlocked; guns are numbered from 1,
	/// so gun 4 reads index 3.
	/// </summary>
	static bool Unlocked(int gun){
		return StaticVariables.strUnlockedGun[gun - 1] == '1';
	}

	[Fact]
	public void GunPageBrowsesTheGunsWithTheirStatsAndUnlockWays(){
		UpgradesHandler page = Menu();
		Assert.Equal("Hunter", Game.Text("txt_Name"));
		Assert.Equal("40%", Game.Text("txt_Accuracy"));
		// The bullet bar fills by the gun's bullet count over 23, so Hunter's 5 gives about
		// 0.2174, compared to four decimals.
		Assert.Equal(5 / 23f, Game.Get<Image>("_BulletCount").fillAmount, 4);
		Assert.True(Game.Shown("obj_Play"));
		Assert.False(Game.Shown("Obj_Prev"));
		page.OnButtonClick("Next");
		// The new gun starts at zero scale and has grown to 16.85 after 0.6 s, by which time the
		// old gun is hidden.
		Assert.Equal(Vector3.zero, Scenes.Find("Gun2").transform.localScale);
		Game.Wait(0.6f);
		Assert.Equal(Vector3.one * 16.85f, Scenes.Find("Gun2").transform.localScale);
		Assert.False(Game.Shown("Gun1"));
		Assert.Equal("Ranger", Game.Text("txt_Name"));
		Assert.True(Game.Shown("obj_sharetounlock"));
		Assert.Equal("_ButtonSound", Game.Get<AudioSource>("_EffectsSoundssource").lastOneShot.name);
		page.OnButtonClick("Next");
		Assert.True(Game.Shown("obj_WatchVideo"));
		Assert.Equal("5", Game.Text("txt_VideoCount"));
		// Seventeen prices cover guns 4 to 20, one per Next; with guns 1 to 3 that makes the 20
		// characters of strUnlockedGun.
		string[] prices = { "6000", "7500", "9000", "17500", "20000", "22500", "25000", "55000", "60000", "65000", "70000", "75000", "160000", "170000", "180000", "190000", "200000" };
		foreach (string price in prices) {
			page.OnButtonClick("Next");
			Assert.True(Game.Shown("obj_Buy"));
			Assert.Equal(price, Game.Text("txt_Cost"));
		}
		Assert.Equal("Dragon", Game.Text("txt_Name"));
		// On the last gun Next is hidden and a further Next stays on Dragon; browsing leaves the
		// selected gun at 1.
		Assert.False(Game.Shown("obj_Next"));
		page.OnButtonClick("Next");
		Assert.Equal("Dragon", Game.Text("txt_Name"));
		Assert.Equal(1, StaticVariables.iSelectedGun);
	}

	[Fact]
	public void DraggingTurnsTheGunsAndLettingGoTurnsThemBack(){
		UpgradesHandler page = Menu();
		Transform guns = page._GunsParent;
		// A 100 px drag to the right gives a yaw of -50 and a tilt of -10, and the base group
		// fades out within 0.3 s.
		Input.mousePosition = new Vector3(100, 100, 0);
		page.OnPointerEnter();
		Input.mousePosition = new Vector3(200, 100, 0);
		page.OnDrag();
		Assert.Equal(new Vector3(0, -50, -10), guns.eulerAngles);
		Game.Wait(0.3f);
		Assert.Equal(0, page._baseGroup.alpha);
		page.OnPointerExit();
		Game.Wait(0.6f);
		Assert.Equal(Vector3.zero, guns.eulerAngles);
		Assert.Equal(1, page._baseGroup.alpha);
	}

	[Fact]
	public void GunsUnlockByCoinsVideosSharingOrAll(){
		UpgradesHandler page = Menu();
		// Three Nexts reach gun 4, priced 6000, so 6500 coins leave 500 after buying it, and
		// buying also selects it.
		for (int i = 1; i < 4; i++) page.OnButtonClick("Next");
		StaticVariables.iTotalCoins = 6500;
		page.OnBuyClick();
		Assert.True(Unlocked(4));
		Assert.Equal(500, StaticVariables.iTotalCoins);
		Assert.True(Game.Shown("obj_Play"));
		Assert.Equal(4, StaticVariables.iSelectedGun);
		page.OnButtonClick("Next");
		// Gun 5 costs 7500, more than the 500 left, so the buy changes nothing.
		page.OnBuyClick();
		Assert.False(Unlocked(5));
		Assert.Equal(500, StaticVariables.iTotalCoins);
		Assert.True(Game.Shown("obj_Buy"));

		// The flag is seen within 0.1 s: the current gun unlocks and the flag is set back to
		// "false".
		StaticVariables.Unlockallguns = "true";
		Game.Wait(0.1f);
		Assert.True(Unlocked(5));
		Assert.Equal("false", StaticVariables.Unlockallguns);

		// Back on gun 3, each video lowers the count from 5 toward 0, and only the fifth unlocks
		// it.
		page.OnButtonClick("Prev");
		page.OnButtonClick("Prev");
		for (int i = 1; i <= 5; i++) {
			Assert.False(Unlocked(3));
			page.OnWatchVideo();
			Assert.Equal("" + (5 - i), Game.Text("txt_VideoCount"));
		}
		Assert.True(Unlocked(3));
		Assert.True(Game.Shown("obj_Play"));
		Assert.False(Game.Shown("obj_WatchVideo"));

		page.OnButtonClick("Prev");
		page.Sharetounlock();
		// Sharing unlocks gun 2 only after a delay between 0.9 and 1.1 s.
		Game.Wait(0.9f);
		Assert.False(Unlocked(2));
		Game.Wait(0.2f);
		Assert.True(Unlocked(2));
		Assert.True(Game.Shown("obj_Play"));
		Assert.Equal("11111000000000000000", StaticVariables.strUnlockedGun);
	}

	[Fact]
	public void ShopFillsItsPricesAndSwitchesTabs(){
		Menu();
		// Once the test activates the shop, its price labels are expected to be filled.
		ShopHandler shop = Game.Get<ShopHandler>("ShopHandler");
		shop.gameObject.SetActive(true);
		Assert.Equal("$1.99", Game.Text("txt_Levels_Buy"));
		Assert.Equal("$0.99", Game.Text("txt_NoAds_Buy"));
		Assert.Equal("$3.99", Game.Text("txt_Gem_2"));
		Assert.Equal("$2.99", Game.Text("txt_Cash_3"));
		Assert.True(shop.obj_Store.activeSelf);
		Assert.False(shop.obj_Prev.activeSelf);
		// Cash is clicked before the 0.2 s switch to Gem is done, and Gem is what ends up showing.
		shop.OnButtonClick("Gem");
		shop.OnButtonClick("Cash");
		Game.Wait(0.2f);
		Assert.True(shop.obj_Gem.activeSelf && shop.obj_GemsSelected.activeSelf);
		Assert.False(shop.obj_Store.activeSelf || shop.obj_Cash.activeSelf);
		shop.OnButtonClick("Next");
		Game.Wait(0.2f);
		Assert.True(shop.obj_Gem.activeSelf);
		shop.OnButtonClick("Prev");
		Game.Wait(0.2f);
		Assert.True(shop.obj_Cash.activeSelf);
		Assert.True(shop.obj_Next.activeSelf);
		shop.OnButtonClick("Store");
		Game.Wait(0.2f);
		Assert.True(shop.obj_Store.activeSelf);
		shop.OnButtonClick("Back");
		Game.Wait(0.2f);
		Assert.False(shop.gameObject.activeSelf);
	}

	[Fact]
	public void CountersFollowTheTotalsAndTheMoreGamesBadgeShowsItsCount(){
		Menu();
		// The coin label starts at 0 and follows the totals within 0.1 s.
		Assert.Equal("0", Game.Text("Coins"));
		StaticVariables.iTotalCoins = 1234;
		StaticVariables.iTotalDiamond = 7;
		Game.Wait(0.1f);
		Assert.Equal("1234", Game.Text("Coins"));
		Assert.Equal("7", Game.Text("Diamonds"));
		Assert.Equal("3", Game.Text("UpdateMoregamesCount"));
	}

	[Fact]
	public void TitleEyeFadesDownAndBackAgain(){
		Menu();
		Image eye = Game.Get<Image>("_img");
		// The eye's alpha falls to 0.1 within 5 s, rises to 1 in the next 2.5 s, then falls again,
		// checked to two decimals.
		Assert.Equal(0.1f, Extreme(eye, 5, false), 2);
		Assert.Equal(1, Extreme(eye, 2.5f, true), 2);
		Assert.Equal(0.1f, Extreme(eye, 2.5f, false), 2);
	}

	// The highest or lowest alpha over that time.
	static float Extreme(Image image, float seconds, bool highest){
		float extreme = image.color.a;
		// Samples 30 times a second, so 2.5 s means 75 waits of 1/30 s.
		for (int i = 0; i < seconds * 30; i++) {
			Game.Wait(1 / 30f);
			extreme = highest ? System.Math.Max(extreme, image.color.a) : System.Math.Min(extreme, image.color.a);
		}
		return extreme;
	}
}
