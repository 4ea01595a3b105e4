/*
 * Runs the game's screens through a scripted Session and checks the loaded scene, static
 * GameConstants and ScoreManager values, PlayerPrefs and lines of the scene dump. Each test builds
 * its own Session, mostly via Play.Intro, drives it with Do and Run commands (send a handler,
 * press an object, wait seconds), then ends with NoErrors. Because the checked values are static,
 * tests seed coins or scores right before the step that reads them.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void TheSplashSetsTheDefaultsSignsInAndShowsTheIntro()
	{
		var s = new Session();
		// A score of 100 is stored before the splash runs, so reading 0 afterwards shows the
		// splash reset it.
		PlayerPrefs.SetInt("CR_Score_3", 100);
		// At 7.9 seconds the splash is still loaded; the next 0.2 second wait crosses into the
		// intro.
		s.Run("wait 7.9");
		Assert.Equal("01_SplashScreen", Application.loadedLevelName);
		Assert.Equal(0, ScoreManager.GetScoreFor(3));
		Assert.Equal((1, 1, 1, 1), (GameConstants.currChar, GameConstants.currBG, PlayerPrefs.GetInt("CR_Item_21"), PlayerPrefs.GetInt("CR_Item_31")));
		Assert.Contains("Plug-ins: started", s.Log.ToString());
		Assert.True(GameConstants.IsGPSAuthenticated);
		s.Run("wait 0.2");
		Assert.Equal("02_IntroScreen", Application.loadedLevelName);
		s.NoErrors();
	}

	[Fact]
	public void EachIntroHandlerOpensItsScreen()
	{
		// Each tuple pairs an intro handler with the scene, gameMode and currLevel it must
		// produce; PlayPopMode, for example, gives mode 3 and level 1001.
		foreach (var (handler, scene, mode, level) in new[] {
			("ShowLevelSelect", "04_LevelSelectScreen", 1, 1), ("PlayClassic", "05_InGameScreen", 2, 0),
			("PlayPopMode", "05_InGameScreen", 3, 1001), ("ShowStore", "03_StoreScreen", 1, 1),
			("ShowMoreScreen", "06_MoreScreen", 1, 1) })
		{
			// A fresh session per handler means every case starts from the intro, not from the
			// previous case's scene.
			Session s = Play.Intro();
			s.Do("send IntroScreen " + handler, "wait 0.1");
			Assert.Equal((scene, mode, level), (Application.loadedLevelName, GameConstants.gameMode, GameConstants.currLevel));
			s.NoErrors();
		}
	}

	[Fact]
	public void TheLevelSelectOpensOnlyUnlockedLevels()
	{
		Session s = Play.Intro();
		// The last argument matches the two enabled Star_ objects counted below, and level 2
		// becomes pressable while level 3 stays without a sprite.
		ScoreManager.SetScoreFor(1, 100, 2);
		s.Do("send IntroScreen ShowLevelSelect", "wait 0.1");
		Assert.Contains("sprite=each_levelBoard", s.Line("Level_2"));
		Assert.DoesNotContain("sprite", s.Line("Level_3"));
		Assert.Equal(2, Engine.objects.Count(o => o.name.StartsWith("Star_") && o.renderer.enabled));

		// Pressing the locked Level_3 must leave the level select loaded.
		s.Do("press Level_3", "wait 0.1");
		Assert.Equal("04_LevelSelectScreen", Application.loadedLevelName);
		s.Do("send LevelSelectScreen HandlePrevNext 1");
		Assert.Contains("tween=Next", s.Line("Panel_LS"));
		Assert.Contains("hidden", s.Line("Btn_Next"));
		s.Do("send LevelSelectScreen ShowIntroScreen", "wait 0.1");
		Assert.Equal("02_IntroScreen", Application.loadedLevelName);

		s.Do("send IntroScreen ShowLevelSelect", "wait 0.1", "press Level_2", "wait 0.1");
		Assert.Equal(("05_InGameScreen", 1, 2), (Application.loadedLevelName, GameConstants.gameMode, GameConstants.currLevel));
		s.NoErrors();
	}

	[Fact]
	public void TheStoreSellsArrowsCharactersAndSelectsOwnedOnes()
	{
		Session s = Play.Intro();
		// 210 coins buy two arrows at 5 each, leaving 200, exactly the price shown for character
		// 2, so buying it ends at 0.
		GameConstants.totalCoins = 210;
		s.Do("send IntroScreen ShowStore", "wait 0.1");
		Assert.Contains("sprite=Item_11", s.Line("CurrItem"));
		Assert.Contains("text=\"5\"", s.Line("GO_CurrItemCoins"));
		s.Run("send StoreScreen HandlePurchase");
		Assert.Equal((205, 1), (GameConstants.totalCoins, GameConstants.currArrows));
		s.Run("send StoreScreen HandlePurchase");
		Assert.Equal((200, 2), (GameConstants.totalCoins, GameConstants.currArrows));

		// HandleItems 2 switches the store tab and moves the coin box to x -2.
		s.Run("send StoreScreen HandleItems 2");
		Assert.Contains("at (-2.00, 1.75, 5.00)", s.Line("CurrItemCoinBox"));
		s.Run("send StoreScreen ShowPrevNext 2");
		Assert.Contains("text=\"200\"", s.Line("GO_CurrItemCoins"));
		Assert.Contains("hidden", s.Line("LockIcon"));
		s.Run("send StoreScreen HandlePurchase");
		s.Run("send StoreScreen HandlePurchase");
		Assert.Equal((0, 2), (GameConstants.totalCoins, GameConstants.currChar));

		// After the character is owned, LockIcon is no longer hidden; purchasing again selects it
		// behind a fade that hides after 2 seconds.
		s.Run("send StoreScreen ShowPrevNext 2");
		Assert.DoesNotContain("hidden", s.Line("LockIcon"));
		s.Run("send StoreScreen HandlePurchase");
		Assert.Contains("tween=Show", s.Line("BG_Fade"));
		s.Run("wait 2");
		Assert.Contains("tween=Hide", s.Line("BG_Fade"));
		Assert.Equal(2, GameConstants.currChar);

		// GetCoins only logs the ad call; coins stay at 0.
		Assert.Contains("Ads: ShowAdColonyVd(1)", s.Run("send StoreScreen GetCoins"));
		Assert.Equal(0, GameConstants.totalCoins);
		// With 300 coins, the next purchase reports the AVATAR_KING achievement.
		GameConstants.totalCoins = 300;
		s.Run("send StoreScreen HandlePurchase");
		Assert.Contains(Achievements.AVATAR_KING, Social.achievements);

		s.Do("send StoreScreen ShowIntroScreen", "wait 0.1");
		Assert.Equal("02_IntroScreen", Application.loadedLevelName);
		s.NoErrors();
	}

	[Fact]
	public void TheMoreScreenBringsPanelTwoForwardWithItsSliders()
	{
		Session s = Play.Intro();
		s.Do("send IntroScreen ShowMoreScreen", "wait 0.1", "send MoreScreen HandleItems 2");
		// Slider values are set directly; one wait lets the screen echo them into TempTest as
		// "0.25 / 0.5".
		GameObject.Find("PB_SFX").GetComponent<tk2dUIProgressBar>().Value = 0.25f;
		GameObject.Find("PB_VOL").GetComponent<tk2dUIProgressBar>().Value = 0.5f;
		s.Run("wait 0.1");
		// Panel_02 at z -1 sits in front of Panel_01 at z 5.
		Assert.Contains("at (0.00, 0.00, -1.00)", s.Line("Panel_02"));
		Assert.Contains("at (0.00, 0.00, 5.00)", s.Line("Panel_01"));
		Assert.Contains("text=\"0.25 / 0.5\"", s.Line("TempTest"));
		s.Do("send MoreScreen ShowIntroScreen", "wait 0.1");
		Assert.Equal("02_IntroScreen", Application.loadedLevelName);
		s.NoErrors();
	}

	[Fact]
	public void TheRoundLoadsWithNineDogsThenShowsTheTarget()
	{
		Session s = Play.Intro();
		// At 4.4 seconds the target panel has no tween yet; 0.2 seconds more logs the dog count,
		// hides the loading text and shows the target.
		s.Do("send IntroScreen ShowLevelSelect", "wait 0.1", "press Level_1", "wait 4.4");
		Assert.DoesNotContain("tween", s.Line("Panel_Target"));
		s.Run("wait 0.2");
		Assert.Contains("dogCounter = 8", s.Log.ToString());
		Assert.Contains("hidden", s.Line("Txt_Loading"));
		Assert.Contains("tween=Show", s.Line("Panel_Target"));
		s.NoErrors();
	}

	[Fact]
	public void InternetCheckShowsTheOfflinePanelUntilReachable()
	{
		// The level starts offline, so Panel_FM shows until reachability changes and 5 seconds
		// pass.
		Session s = Play.Level(1);
		Assert.Contains("tween=Show", s.Line("Panel_FM"));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		s.Run("wait 5");
		Assert.Contains("tween=Hide", s.Line("Panel_FM"));
		s.NoErrors();
	}
}
