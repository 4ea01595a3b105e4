/*
 * Calls the rule code directly: ScoreManager's best scores, stars, unlocks and totals, the reach
 * of GameConstants.ResetAll, and when IsAllTrue holds.
 */
using Host;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void ScoreManagerKeepsTheBestAndOpensTheNextLevel()
	{
		// Only the construction matters; the session is not used.
		new Session();
		// A lower later score keeps the best of 450 but still sets the stars to 3; level 1 unlocks
		// level 2 and no further.
		ScoreManager.SetScoreFor(1, 450, 2);
		ScoreManager.SetScoreFor(1, 300, 3);
		Assert.Equal(450, ScoreManager.GetScoreFor(1));
		Assert.Equal(3, ScoreManager.GetStarsFor(1));
		Assert.True(ScoreManager.IsLevelUnlocked(2));
		Assert.False(ScoreManager.IsLevelUnlocked(3));

		// Totals cover levels 1 to 30, not Classic (0) or Pop mode (1001).
		ScoreManager.SetScoreFor(30, 100, 1);
		ScoreManager.SetScoreFor(0, 900, 3);
		ScoreManager.SetScoreFor(1001, 800, 3);
		// 450 + 100 = 550 and 3 + 1 = 4 stars, from levels 1 and 30 only.
		Assert.Equal(550, ScoreManager.TotalScore());
		Assert.Equal(4, ScoreManager.TotalStars());

		ScoreManager.ClearAll();
		// The sum is 0 only if both totals and the Pop-mode score are all cleared.
		Assert.Equal(0, ScoreManager.TotalScore() + ScoreManager.TotalStars() + ScoreManager.GetScoreFor(1001));
		Assert.False(ScoreManager.IsLevelUnlocked(2));
	}

	[Fact]
	public void ResetAllClearsTheRoundAndTheLevelDataOnly()
	{
		new Session();
		GameConstants.IsGameStarted = GameConstants.IsGameWon = GameConstants.IsArrowShot = GameConstants.stopBalloons = true;
		GameConstants.popModeTimer = 20;
		GameConstants.currArrows = 3;
		GameConstants.totalCoins = 40;
		GameConstants.currLevel = 7;
		GameConstants.gameMode = 2;
		GameConstants.WhiteBalloons = 2;
		LevelData.SetLevelData(7);

		// Round flags, the pop timer and LevelData's counts are cleared, leaving ten coin slots;
		// arrows, coins, level, mode and white balloons are kept.
		GameConstants.ResetAll();

		Assert.False(GameConstants.IsGameStarted || GameConstants.IsGameWon || GameConstants.IsArrowShot || GameConstants.stopBalloons);
		Assert.Equal(0, GameConstants.popModeTimer);
		Assert.Equal(0, LevelData.nmbrOfBalloons + LevelData.nmbrOfCoinBags);
		Assert.False(LevelData.isGoldenBalloon);
		Assert.Equal(10, LevelData.nmbrOfCoinsAtPos.Length);
		Assert.Equal((3, 40, 7, 2, 2), (GameConstants.currArrows, GameConstants.totalCoins, GameConstants.currLevel, GameConstants.gameMode, GameConstants.WhiteBalloons));
	}

	[Fact]
	public void TheRoundIsInPlayOnlyWhenStartedAndNothingStopsIt()
	{
		new Session();
		Assert.False(GameConstants.IsAllTrue());
		GameConstants.IsGameStarted = true;
		Assert.True(GameConstants.IsAllTrue());
		// Each stop flag is set alone and cleared before the next, so each one is shown to stop
		// the round by itself.
		foreach (System.Action<bool> stop in new System.Action<bool>[] {
			b => GameConstants.IsGamePaused = b, b => GameConstants.IsGameWon = b,
			b => GameConstants.IsGameLost = b, b => GameConstants.IsPopUpShown = b })
		{
			stop(true);
			Assert.False(GameConstants.IsAllTrue());
			stop(false);
		}
	}
}
