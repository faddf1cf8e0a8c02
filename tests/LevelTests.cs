/*
 * Checks a level from its start: the free-bullets offer, the help image and task page, pause, the
 * in-game buttons, damage, death with the fail page, and the player's fall. Tests of the opening
 * pages use Game.Level and step frames by hand; the others start from Game.Playing with the level
 * already in play.
 */
using UnityEngine;
using Xunit;

// UIHandler, SoundsHandler and playercontroller in a level.
public class LevelTests {

	[Fact]
	public void LevelStartShowsTheMissionAndTheFreeBulletsOffer(){
		Game.Level(1);
		Game.Wait(0.1f);
		Assert.Equal("Mission: 1", Game.Text("_Targetmission"));
		Assert.Equal("Shoot down the 2 targets", Game.Text("_TargetText"));
		Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
		Assert.True(Game.Shown("freebulletspopup"));
		Assert.False(Game.Shown("closebulletbtn"));
		Game.Wait(4);
		// The offer's close button appears only after 4 s.
		Assert.True(Game.Shown("closebulletbtn"));
		AudioSource music = Game.Get<AudioSource>("_BGSoundsource");
		Assert.Equal("GamePlayMusic", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.Equal(0.7f, music.volume, 3);
	}

	[Fact]
	public void ClaimedFreeBulletsSpendNoAmmoAndTheTaskPageFollows(){
		Game.Level(2);
		Game.Wait(0.1f);
		UIHandler.Instance.Claimbullets();
		// Claiming stores "true" under reloadvideo, and the shot later on leaves the clip at a
		// full 20.
		Assert.Equal("true", PlayerPrefs.GetString(StaticVariables.reloadvideo));
		Assert.False(Game.Shown("freebulletspopup"));
		Assert.True(Game.Shown("obj_Taskpopup"));
		UIHandler.Instance.CloseTaskpopup();
		Game.Wait(1);
		GameManager._instance.Fire();
		Game.Wait(0.1f);
		Assert.Equal(20, genericShooter.myScript.currentammo);
	}

	[Fact]
	public void OnLevelOneTheHelpImageComesBeforeTheTaskPage(){
		Game.Level(1);
		Game.Wait(0.1f);
		UIHandler.Instance.Closebuttlerpopup();
		// Closing the offer without a claim stores "false".
		Assert.Equal("false", PlayerPrefs.GetString(StaticVariables.reloadvideo));
		Assert.True(Game.Shown("Helpimage"));
		Assert.False(Game.Shown("obj_Taskpopup"));
		Game.Wait(4.1f);
		Assert.False(Game.Shown("Helpimage"));
		Assert.True(Game.Shown("obj_Taskpopup"));
	}

	/// <summary>
	/// Each level lies in a different difficulty band, the bands of MenuHandler.status: up to 3
	/// Easy, up to 6 Medium, up to 10 Hard, above that Expert.
	/// </summary>
	[Theory]
	[InlineData(3, "4500", "Easy")]
	[InlineData(5, "12500", "Medium")]
	[InlineData(8, "28000", "Hard")]
	[InlineData(12, "60000", "Expert")]
	public void TaskPageGivesTheRewardOfTheLevelBandAndPauses(int level, string reward, string difficulty){
		Game.Level(level);
		Game.Wait(0.1f);
		UIHandler.Instance.Closebuttlerpopup();
		Assert.Equal("Mission - " + level, Game.Text("Tasknum"));
		Assert.Equal("Shoot down the 2 targets", Game.Text("Tasktext"));
		Assert.Equal("Difficulty : " + difficulty, Game.Text("lvldifficult"));
		Assert.Equal(reward, Game.Text("lvlreward"));
		// The task page stops time until it is closed.
		Assert.Equal(0, Time.timeScale);
		UIHandler.Instance.CloseTaskpopup();
		Assert.False(Game.Shown("obj_Taskpopup"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PausePausesUntilClosed(){
		UIHandler ui = Game.Playing(2);
		ui.ShowPausepage();
		Assert.True(Game.Shown("obj_Pause"));
		Assert.Equal(0, Time.timeScale);
		ui.Closepause();
		Assert.False(Game.Shown("obj_Pause"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void InGameButtonsToggleSoundRetryAndGoHome(){
		UIHandler ui = Game.Playing(2);
		AudioSource effects = Game.Get<AudioSource>("_EffectsSoundssource");
		ui.OnButtonClick("Sound");
		Game.Wait(0.2f);
		Assert.Equal(0, StaticVariables.iSoundStatus);
		Assert.Equal(0, AudioListener.volume);
		// The label names what the next click does: once sound is off it reads "Sound On".
		Assert.Equal("Sound On", Game.Text("Sound_text"));
		Assert.Equal("_ButtonSound", effects.lastOneShot.name);
		ui.OnButtonClick("Sound");
		Game.Wait(0.2f);
		Assert.Equal("Sound Off", Game.Text("Sound_text"));
		ui.OnButtonClick("Retry");
		Assert.Equal("LoadingScene", Game.Scene());
		// Retry loads LoadingScene again, which makes a new UIHandler.
		Assert.NotSame(ui, UIHandler.Instance);
		Game.Wait(0.1f);
		UIHandler.Instance.OnButtonClick("Home");
		Assert.Equal("MenuScene", Game.Scene());
	}

	[Fact]
	public void PlayerHitSetsTheHealthBarAndTheBloodOverlay(){
		Game.Playing(2);
		Game.Get<playercontroller>("playercontroller").Damage(30);
		Assert.Equal(0.7f, Game.Get<UnityEngine.UI.Image>("_PlayerHeathProgressBar").fillAmount, 3);
		// 30 damage leaves the bar at 0.7; the overlay starts at 0.6 and, with fadeSpeed 0.5 and
		// 1/30 s frames, keeps 1 - 1/60 of itself each frame, about 0.36 after one second.
		Assert.Equal(0.6f, BleedBehavior.BloodAmount, 3);
		Game.Wait(1);
		Assert.True(BleedBehavior.BloodAmount < 0.6f);
	}

	[Fact]
	public void DeathShowsThePreFailPageThenTheFailPageAndItsRewards(){
		UIHandler ui = Game.Playing(12);
		Game.Get<playercontroller>("playercontroller").Damage(100);
		Assert.Equal("You are Dead..!!", StaticVariables.str_DeathReason);
		Assert.True(Game.Shown("obj_Prelclfailpage"));
		Game.Wait(5);
		Assert.InRange(Game.Get<UnityEngine.UI.Image>("Colorciecle").fillAmount, 0.4f, 0.6f);
		Game.Wait(7);
		Assert.False(Game.Shown("obj_Prelclfailpage"));
		Assert.True(Game.Shown("obj_LF"));
		Assert.Equal("You are Dead..!!", Game.Text("_LF_Reason"));
		Assert.Equal("1000", Game.Text("_LF_LReward"));
		Assert.Equal("0", Game.Text("_LF_HReward"));
		// A failed level pays 1000 and no headshot bonus.
		Assert.Equal("1000", Game.Text("_LF_TReward"));
		Assert.Equal(1000, StaticVariables.iTotalCoins);
		Assert.Equal("_LFSound", Game.Get<AudioSource>("_EffectsSoundssource").lastOneShot.name);
		Assert.Equal(eGameState.LevelFail, StaticVariables.mGameState);
		ui.OnButtonClick("freecoins");
		Assert.Equal(2000, StaticVariables.iTotalCoins);
		ui.Watchandcontinue();
		Assert.Equal("LoadingScene", Game.Scene());
		Game.Wait(0.1f);
		// The reloaded scene starts in play, so the fail state is set again by hand for Retry to
		// go to the menu.
		StaticVariables.mGameState = eGameState.LevelFail;
		UIHandler.Instance.OnButtonClick("Retry");
		Assert.Equal("MenuScene", Game.Scene());
		Assert.True(StaticVariables.isShowGuns);
	}

	[Fact]
	public void PlayerFallsToTheGroundAndCanBeDisabled(){
		Game.Playing(2);
		playercontroller player = Game.Get<playercontroller>("playercontroller");
		// The player, placed at y 1, has fallen to the ground at 0 while Playing ran.
		Assert.Equal(0, player.transform.position.y);
		Assert.True(player.weaponRoot.GetComponent<Animator>().GetBool("grounded"));
		player.isenabled = false;
		Game.Wait(0.1f);
		Assert.False(player.GetComponent<CharacterController>().enabled);
	}
}
