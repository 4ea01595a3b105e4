using UnityEngine;

/// <summary>
/// Game-wide values. Coins, background and character are kept in PlayerPrefs, because SplashScreen
/// sets them right after PlayerPrefs.DeleteAll; the rest last for the session.
/// </summary>
public static class GameConstants
{
	public static int totalCoins
	{
		get { return PlayerPrefs.GetInt("CR_TotalCoins"); }
		set { PlayerPrefs.SetInt("CR_TotalCoins", value); }
	}
	public static int currBG
	{
		get { return PlayerPrefs.GetInt("CR_CurrBG"); }
		set { PlayerPrefs.SetInt("CR_CurrBG", value); }
	}
	public static int currChar
	{
		get { return PlayerPrefs.GetInt("CR_CurrChar"); }
		set { PlayerPrefs.SetInt("CR_CurrChar", value); }
	}

	// 1 levels, 2 Classic, 3 Pop mode.
	public static int gameMode = 1;
	public static int currLevel = 1;
	public static string NextScene;
	// Arrows bought in the store, added at the next round's start.
	public static int currArrows = 0;
	public static bool IsSoundEnabled = true;
	public static bool IsGPSAuthenticated = false;

	// 1 for a won level and 0 for a lost one, by level number: 0 is Classic and 1001 Pop mode.
	public static int[] LevelStreak = new int[1002];

	public static string[] Tip = {
		"Drag the arrow further back to shoot harder",
		"Aim a little above the target: arrows drop as they fly",
		"Hit the centre of a board for the most points",
		"Arrow bags give you more arrows, coin bags more coins"
	};

	// Coins by category (arrows, characters, backgrounds) and item 1 to 3. The first character and
	// the first background are free, since SplashScreen gives them.
	public static int[,] itemCostArray = {
		{5, 20, 35},
		{0, 200, 300},
		{0, 150, 250}
	};

	public static int WhiteBalloons, YellowBalloons, BlueBalloons, GreenBalloons, RedBalloons, PurpleBalloons;
	public static int TotalTargets, BullsEyeCount, EvilsKilled, MiniGames, CoinBags, ArrowBags;
	public static int inGameCounter, loseCounter, winCounter;

	// Round state, cleared by ResetAll.
	public static bool IsGameStarted, IsGamePaused, IsGameWon, IsGameLost, IsPopUpShown, IsMiniGameStarted;
	public static bool IsArrowTouched, IsArrowShot, IsTargetHit, IsPUActive, stopBalloons;
	public static int popModeTimer;
	public static int pullForce;
	public static Vector3 evilSpawnPos;

	/// <summary>
	/// Clears the round state and the level data; store arrows, coins, level, mode and counters stay.
	/// </summary>
	public static void ResetAll()
	{
		IsGameStarted = IsGamePaused = IsGameWon = IsGameLost = IsPopUpShown = IsMiniGameStarted = false;
		IsArrowTouched = IsArrowShot = IsTargetHit = IsPUActive = stopBalloons = false;
		popModeTimer = 0;
		pullForce = 0;
		evilSpawnPos = new Vector3(2f, 0f, -2f);

		// SetLevelData only sets the fields a level uses, so the last level's data goes first.
		LevelData.ResetLevelData();
	}

	/// <summary>
	/// The round is in play: started, not paused, not won, not lost and no pop-up shown.
	/// </summary>
	public static bool IsAllTrue()
	{
		return IsGameStarted && !IsGamePaused && !IsGameWon && !IsGameLost && !IsPopUpShown;
	}
}
