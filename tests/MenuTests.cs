/*
 * Drives the menus through a Session's host commands and reads back the show lines, the log and
 * the shared statics. Pop mode is played from buying seconds to its win board; pause, sound and
 * instructions are toggled in a round; each SceneChange number is matched to the screen it loads;
 * and rate, share and the boards are checked against the plugin logs, with sign-in first.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void PopModeSellsSecondsScoresByTheBarAndEndsOnTheCarnivalBoard()
	{
		Session s = Play.Intro();
		// One purchase takes 150 coins down to 50, and those 50 are too few for a second, so the
		// second call must raise the short-of-coins alert.
		GameConstants.totalCoins = 150;
		s.Do("send IntroScreen PlayPopMode", "wait 5.1");
		Assert.Contains("tween=Show", s.Line("Panel_PopMode"));
		s.Run("send UICamera IncreasePopSeconds");
		Assert.Equal(50, GameConstants.totalCoins);
		Assert.Contains("text=\"150\"", s.Line("Txt_ETC"));
		Assert.Contains("Alert: Short of Coins", s.Run("send UICamera IncreasePopSeconds"));

		// Two seconds in, the mini timer reads 99; one pop gives a score of 100 and takes the
		// coins from 50 to 60.
		s.Do("send UICamera StartPopMode", "wait 2");
		Assert.Contains("text=\"99\"", s.Line("Txt_MiniTimer"));
		s.Run("send PopBalloon(Clone) OnBalloonPopped");
		Assert.Contains("text=\"100\"", s.Line("Curr_Score"));
		Assert.Equal(60, GameConstants.totalCoins);

		// A balloon popped before its bar ends goes with its own pop, and its bar stops.
		s.Run("wait 0.5");
		// Last picks the final PopBalloon clone in Engine.objects; the loop waits in 0.02 s steps,
		// at most 200 or 4 seconds, for its PointsBar sprite to reach evilbar_8, then pops it.
		GameObject late = Engine.objects.Last(o => o.name == "PopBalloon(Clone)");
		for (int i = 0; i < 200 && late.transform.Find("PointsBar").GetComponent<tk2dSprite>().spriteName != "evilbar_8"; i++)
			s.Run("wait 0.02");
		late.SendMessage("OnBalloonPopped");
		s.Run("wait 0.52");
		Assert.DoesNotContain(late, Engine.objects);

		// Waits in half-second steps, up to 30 seconds, for a TimerPU clone; after its pop the
		// timer must read nine more than the value read just before.
		for (int i = 0; i < 60 && !Engine.objects.Exists(o => o.name == "TimerPU(Clone)"); i++)
			s.Run("wait 0.5");
		string left = GameObject.Find("Txt_MiniTimer").GetComponent<tk2dTextMesh>().text;
		s.Do("send TimerPU(Clone) OnBalloonPopped", "wait 0.5");
		Assert.Contains("text=\"" + (int.Parse(left) + 9) + "\"", s.Line("Txt_MiniTimer"));

		s.Run("wait 60");
		Assert.Contains("tween=Show", s.Line("Panel_Win"));
		Assert.Equal(420, Social.scores["YOUR_CARNIVAL_LEADERBOARD_ID"]);
		Assert.Contains("text=\"420\"", s.Line("LevelScore"));
		Assert.Contains("Ads: ShowAdColonyVd(1)", s.Log.ToString());
		s.NoErrors();
	}

	[Fact]
	public void PauseSoundAndInstructionsStopTheRoundAndGiveItBack()
	{
		Session s = Play.Intro();
		s.Do("send IntroScreen PlayPopMode", "wait 5.1", "send UICamera StartPopMode", "wait 3");
		// While paused the timer text must not change over two seconds.
		s.Run("send UICamera Pause");
		string timer = s.Line("Txt_MiniTimer");
		s.Run("wait 2");
		Assert.Equal(timer, s.Line("Txt_MiniTimer"));
		Assert.Contains("tween=Show", s.Line("Panel_Pause"));
		s.Do("send UICamera Resume", "wait 2");
		Assert.NotEqual(timer, s.Line("Txt_MiniTimer"));
		Assert.Equal(1, Time.timeScale);

		Assert.Contains("Audio: LoopManager stops", s.Run("send UICamera HandleSound"));
		Assert.Contains("sprite=Btn_SoundOff", s.Line("Btn_Sound"));
		Assert.Contains("Audio: LoopManager plays", s.Run("send UICamera HandleSound"));
		Assert.Contains("sprite=Btn_SoundOn", s.Line("Btn_Sound"));

		s.Run("send UICamera HandleInstructions 1");
		Assert.False(GameConstants.IsAllTrue());
		Assert.Contains("tween=Show", s.Line("Panel_Instructions"));
		s.Run("send UICamera HandleInstructions 0");
		Assert.True(GameConstants.IsAllTrue());
		s.NoErrors();
	}

	[Fact]
	public void EachSceneChangeLoadsItsScreen()
	{
		// Each row is (level played, SceneChange argument, scene expected, currLevel after); scene
		// 4 from level 29 loads the round with level 30, but from level 30 goes back to the intro
		// and keeps 30.
		foreach (var (level, scene, loaded, next) in new[] {
			(29, 1, "05_InGameScreen", 29), (29, 4, "05_InGameScreen", 30), (30, 4, "02_IntroScreen", 30),
			(1, 2, "02_IntroScreen", 1), (1, 3, "04_LevelSelectScreen", 1), (1, 5, "03_StoreScreen", 1) })
		{
			Session s = Play.Level(level);
			s.Do("send UICamera SceneChange " + scene, "wait 0.1");
			Assert.Equal((loaded, next), (Application.loadedLevelName, GameConstants.currLevel));
			s.NoErrors();
		}
	}

	[Fact]
	public void RateShareAndTheBoardsReachThePluginsSigningInFirst()
	{
		Session s = Play.Level(1);
		Assert.Contains("OpenURL market://details?id=", s.Run("send UICamera RateUs"));
		Assert.Contains("Android: starts ACTION_SEND text/plain: Check out", s.Run("send UICamera ShowShare"));
		Assert.Contains(Achievements.RATE_THIS_APP, Social.achievements);
		Assert.Contains(Achievements.SHARE_THIS_APP, Social.achievements);
		Assert.Contains("Social: leaderboards", s.Run("send UICamera ShowLB"));

		// Signed out and refusing sign-in, ShowLB shows no board and stays signed out; once
		// sign-in is allowed, ShowACH signs in before showing achievements.
		GameConstants.IsGPSAuthenticated = false;
		Social.localUser.refuses = true;
		Assert.DoesNotContain("Social: leaderboards", s.Run("send UICamera ShowLB"));
		Assert.False(GameConstants.IsGPSAuthenticated);
		Social.localUser.refuses = false;
		Assert.Contains("Social: achievements " + Achievements.RATE_THIS_APP, s.Run("send UICamera ShowACH"));
		Assert.True(GameConstants.IsGPSAuthenticated);
		s.NoErrors();
	}
}
