/*
 * Plays whole rounds through the host: tutorial, bow aim and pull, board scoring, balloons and
 * coin bags, the black balloon's evil, evil-only levels, the golden balloon's mini-game, Classic
 * reloads and losing by misses. Shots go through Play's Shoot, Miss and HitTarget, which wait for
 * a fitting Target and name it in a hit command; results come from show lines, the statics,
 * ScoreManager and the Social and ad logs.
 */
using System;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

public class RoundTests
{
	/// <summary>
	/// Degrees of the object's right axis from Atan2 of its y and x; a right of (2, 1) gives about
	/// 26.57.
	/// </summary>
	static double Angle(string name)
	{
		Vector3 right = GameObject.Find(name).transform.right;
		return Math.Atan2(right.y, right.x) * 180 / Math.PI;
	}

	[Fact]
	public void TheTutorialShowsOnTheFirstClassicAndLevelOneStartOnly()
	{
		Session s = Play.Intro();
		// The first Classic start shows the tutorial and holds the round; three DragCompletes
		// reach the aim step, two RotateCompletes show its start button, and StartGame2 plus one
		// more hides it and starts the round.
		s.Do("send IntroScreen PlayClassic", "wait 5.1", "send UICamera StartGame");
		Assert.Contains("tween=Show", s.Line("Panel_Tutorial"));
		Assert.False(GameConstants.IsGameStarted);
		s.Do("send Panel_Tutorial DragComplete", "send Panel_Tutorial DragComplete", "send Panel_Tutorial DragComplete");
		Assert.Contains("text=\"Drag up and down to set aim\"", s.Line("TxtTut"));
		Assert.Contains("tween=Rotate", s.Line("Hand"));
		s.Do("send Panel_Tutorial RotateComplete", "send Panel_Tutorial RotateComplete");
		Assert.Contains("tween=Show", s.Line("Btn_TutStart"));
		s.Do("send UICamera StartGame2", "send Panel_Tutorial RotateComplete");
		Assert.Contains("tween=Hide", s.Line("Panel_Tutorial"));
		Assert.True(GameConstants.IsGameStarted);

		// A restart starts at once with no tutorial tween, yet level one's first start shows it
		// again.
		s.Do("send UICamera SceneChange 1", "wait 5.1", "send UICamera StartGame");
		Assert.DoesNotContain("tween", s.Line("Panel_Tutorial"));
		Assert.True(GameConstants.IsGameStarted);

		s.Do("send UICamera SceneChange 3", "wait 0.1", "press Level_1", "wait 5.1", "send UICamera StartGame");
		Assert.Contains("tween=Show", s.Line("Panel_Tutorial"));
		s.NoErrors();
	}

	[Fact]
	public void TheBowAimsWithinItsRangeAndShootsAlongTheAimWithThePull()
	{
		Session s = Play.Level(5);
		// Mouse at (-6, -1.5) and dragger at -0.94 aim the hand at 26.57 degrees, the head at half
		// that, with a pull of 1800; mouse at (-5.2, -2) keeps 26.57, and dragger -0.2 gives 200.
		s.Do("send UICamera StartGame", "send UICamera ArrowPressed", "mouse -6 -1.5", "move arrowDragger -0.94 0", "wait 0.04");
		Assert.Equal(26.57, Angle("leftHand"), 1);
		Assert.Equal(13.28, Angle("ravanHead"), 1);
		Assert.Equal(1800, GameConstants.pullForce);
		s.Do("mouse -5.2 -2", "move arrowDragger -0.2 0", "wait 0.04");
		Assert.Equal(26.57, Angle("leftHand"), 1);
		Assert.Equal(200, GameConstants.pullForce);

		// At full pull the arrow leaves along the 26.57-degree aim at speed 36.
		s.Do("move arrowDragger -0.94 0", "wait 0.04", "send UICamera ArrowReleased");
		Vector3 velocity = GameObject.Find("arrow").rigidbody.velocity;
		Assert.Equal(26.57, Math.Atan2(velocity.y, velocity.x) * 180 / Math.PI, 1);
		Assert.Equal(36, velocity.magnitude, 1);
		s.Run("wait 1");
		Assert.Contains("text=\"4\"", s.Line("Curr_Arrows"));

		// After two misses, hitting target 22 leaves Curr_Arrows at 4 again.
		s.Miss();
		s.Miss();
		s.HitTarget(t => t.targetNumber == 22);
		Assert.Contains("text=\"4\"", s.Line("Curr_Arrows"));
		s.NoErrors();
	}

	[Fact]
	public void ABoardLevelScoresByRingAndIsWonWithStarsAndItsBoards()
	{
		Session s = Play.Level(1);
		// Shots at x offsets 0, 0.25 and 0.6 from the centre bring the score to 50, 80 and 90, so
		// they are worth 50, 30 and 10.
		GameConstants.winCounter = 3;
		s.Run("send UICamera StartGame");
		foreach (var (offset, score, board) in new[] { (0f, "50", "1/3"), (0.25f, "80", "2/3"), (0.6f, "90", "3/3") })
		{
			Assert.Contains("tween=Show", s.Line("BullsEye"));
			Vector3 centre = GameObject.Find("BullsEye").transform.position;
			s.Shoot();
			s.Run(FormattableString.Invariant($"hit BullsEye {centre.x + offset} {centre.y}"));
			Assert.Contains("text=\"" + score + "\"", s.Line("Curr_Score"));
			Assert.Contains("text=\"" + board + "\"", s.Line("Txt_BullsEye"));
			s.Run("wait 1.1");
		}
		Assert.Equal(5, GameConstants.totalCoins);

		// The win gives three stars and 390 as level, total, saved and leaderboard score, and
		// unlocks level 2.
		s.Run("wait 4");
		Assert.Contains("tween=Show", s.Line("Panel_Win"));
		Assert.Contains("sprite=star01", s.Line("Star_3"));
		Assert.Contains("text=\"390\"", s.Line("LevelScore"));
		Assert.Contains("text=\"390\"", s.Line("TotalScore"));
		Assert.Equal(390, ScoreManager.GetScoreFor(1));
		Assert.True(ScoreManager.IsLevelUnlocked(2));
		Assert.Equal(390, Social.scores["YOUR_ADVENTURES_LEADERBOARD_ID"]);
		Assert.Contains(Achievements.FIRST_WIN, Social.achievements);
		Assert.Contains(Achievements.SCORE_100, Social.achievements);
		Assert.Contains("Ads: ShowAdColonyVd(2)", s.Log.ToString());
		s.NoErrors();
	}

	[Fact]
	public void ABalloonLevelCountsHitsAndPaysBagsAndItsWinEndsTheRound()
	{
		Session s = Play.Intro();
		// Five coins go on a store purchase; level 5 is unlocked, levels 1 to 4 get a streak of 1
		// and the counters are preset before the round, which then starts with 6 arrows.
		GameConstants.totalCoins = 5;
		s.Do("send IntroScreen ShowStore", "wait 0.1", "send StoreScreen HandlePurchase", "send StoreScreen ShowIntroScreen", "wait 0.1");
		PlayerPrefs.SetInt("CR_Unlocked_5", 1);
		for (int level = 1; level <= 4; level++)
			GameConstants.LevelStreak[level] = 1;
		GameConstants.winCounter = 1;
		GameConstants.inGameCounter = 4;
		s.Do("send IntroScreen ShowLevelSelect", "wait 0.1", "press Level_5", "wait 5.1", "send UICamera StartGame");
		Assert.Contains("text=\"6\"", s.Line("Curr_Arrows"));

		for (int hit = 1; hit <= 10; hit++)
		{
			s.HitTarget(t => t.targetNumber <= 6);
			Assert.Contains("text=\"" + hit + "/10\"", s.Line("Txt_Balloons"));
			if (hit == 5)
			{
				// After the fifth balloon, hitting target 21 must bring the coins to 35.
				s.HitTarget(t => t.targetNumber == 21);
				Assert.Equal(35, GameConstants.totalCoins);
			}
		}
		s.Run("wait 4");
		Assert.Contains("tween=Show", s.Line("Panel_Win"));
		Assert.Contains(Achievements.LEVEL_STREAK_5, Social.achievements);
		Assert.Contains("Ads: ShowAdmobInterstitialAd(False)", s.Log.ToString());
		Assert.Contains("Review prompt", s.Log.ToString());
		// A prompt put off leaves no handler behind once the result screen is left.
		s.Do("send UICamera SceneChange 1", "wait 0.1");
		// Reads the private static event by reflection; null means no handler is left on it.
		Assert.Null(typeof(EtceteraAndroidManager).GetField("askForReviewWillOpenMarketEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
		s.NoErrors();
	}

	[Fact]
	public void TheBlackBalloonBringsAnEvilThatStopsBalloonsUntilKilled()
	{
		Session s = Play.Level(8);
		s.Run("send UICamera StartGame");
		for (int hit = 0; hit < 9; hit++)
			s.HitTarget(t => t.targetNumber <= 6);
		// Target 8, after nine balloons, brings target 9; balloons are gone ten seconds later, and
		// killing it returns them within 0.1 s.
		s.HitTarget(t => t.targetNumber == 8);
		Assert.Contains(Play.Targets(), t => t.targetNumber == 9);
		s.Run("wait 10");
		Assert.DoesNotContain(Play.Targets(), t => t.targetNumber <= 6);

		s.HitTarget(t => t.targetNumber == 9);
		s.Run("wait 0.1");
		Assert.Contains(Play.Targets(), t => t.targetNumber <= 6);
		s.NoErrors();
	}

	[Fact]
	public void AnEvilLevelSendsEvilsOneAfterAnotherThenIsWon()
	{
		Session s = Play.Level(16);
		s.Run("send UICamera StartGame");
		for (int kill = 1; kill <= 5; kill++)
		{
			// The fifth kill shows the win panel with no further wait.
			s.HitTarget(t => t.targetNumber == 9);
			Assert.Contains("text=\"" + kill + "/5\"", s.Line("Txt_BullsEye"));
		}
		Assert.Contains("tween=Show", s.Line("Panel_Win"));
		s.NoErrors();
	}

	[Fact]
	public void TheGoldenBalloonOffersTheMiniGameAndTheLevelGoesOnToItsEnd()
	{
		Session s = Play.Level(4);
		s.Run("send UICamera StartGame");
		for (int board = 0; board < 6; board++)
		{
			s.Shoot();
			s.Do("hit BullsEye", "wait 1.1");
		}
		for (int hit = 0; hit < 3; hit++)
			s.HitTarget(t => t.targetNumber <= 6);
		// The golden balloon, target 7, comes after six boards and three balloons.
		s.HitTarget(t => t.targetNumber == 7);
		Assert.Contains("tween=Show", s.Line("Panel_MiniGame"));

		s.Do("send UICamera StartMiniGame", "wait 3");
		s.HitTarget(t => t.targetNumber <= 6);
		Assert.Equal(1, GameConstants.MiniGames);
		Assert.DoesNotContain("tween=Show", s.Line("Panel_Win"));
		// The win waits for a further 50 seconds of play after the mini-game.
		s.Run("wait 50");
		Assert.Contains("tween=Show", s.Line("Panel_Win"));
		s.NoErrors();
	}

	[Fact]
	public void ClassicReloadsItsSetsAndEndsWhenTheArrowsRunOut()
	{
		Session s = Play.Intro();
		PlayerPrefs.SetInt("CR_Classic", 1);
		s.Do("send IntroScreen PlayClassic", "wait 5.1", "send UICamera StartGame");
		// The balloon count is read before any shot, since it sets the expected score.
		int balloons = LevelData.nmbrOfBalloons, moving = 0;
		for (int board = 0; board < 4; board++)
		{
			moving += s.Line("BullsEye").Contains("tween=Move") ? 1 : 0;
			s.Shoot();
			s.Do("hit BullsEye", "wait 1.1");
		}
		Assert.Equal(1, moving);
		for (int hit = 0; hit < balloons; hit++)
			s.HitTarget(t => t.targetNumber <= 6);
		Assert.Equal(4, LevelData.nmbrOfBullsEye);
		Assert.DoesNotContain("tween=Hide", s.Line("BullsEye"));

		for (int miss = 0; miss < 5; miss++)
			s.Miss();
		s.Run("wait 3");
		Assert.Contains("tween=Show", s.Line("Panel_Win"));
		Assert.Contains("text=\"Your Score\"", s.Line("Txt_Lose"));
		// 200 plus 50 per balloon plus 100; with three balloons, 450.
		Assert.Equal(200 + 50 * balloons + 100, ScoreManager.GetScoreFor(0));
		Assert.Equal(ScoreManager.GetScoreFor(0), Social.scores["YOUR_CLASSIC_LEADERBOARD_ID"]);
		s.NoErrors();
	}

	[Fact]
	public void FiveMissesLoseTheLevelWithATipAndOnlyThenScoreNothing()
	{
		Session s = Play.Level(1);
		GameConstants.LevelStreak[1] = 1;
		s.Run("send UICamera StartGame");
		for (int miss = 0; miss < 5; miss++)
			s.Miss();
		Assert.Contains("tween=Show", s.Line("Panel_Lose"));
		// Split on quotes takes the text between the first pair, so text="abc" yields abc.
		Assert.Contains(s.Line("Txt_Tip").Split('"')[1], GameConstants.Tip);
		Assert.Equal(0, GameConstants.LevelStreak[1]);
		Assert.Contains("Ads: ShowAdColonyVd(1)", s.Log.ToString());

		string score = s.Line("Curr_Score");
		s.Miss();
		Assert.Equal(score, s.Line("Curr_Score"));
		Assert.Equal(0, GameConstants.totalCoins);

		s.Do("send UICamera SceneChange 1", "wait 5.1", "send UICamera StartGame");
		for (int miss = 0; miss < 5; miss++)
			s.Miss();
		Assert.Contains("Ads: ShowAdmobInterstitialAd(False)", s.Log.ToString());
		s.NoErrors();
	}
}
