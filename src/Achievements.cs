/*
 * Holds one placeholder ID string per achievement and a single helper, UnlockAch, that other code
 * calls with one of these constants. UnlockAch hands the ID unchanged to Unity's Social API as
 * fully earned. The constants are compile-time strings, so callers get the same text wherever they
 * use them. No other state is kept.
 */
using UnityEngine;

/// <summary>
/// Achievement IDs, placeholders to be replaced by the console's IDs like the leaderboard IDs in Game.
/// </summary>
public static class Achievements
{
	public const string FIRST_HIT = "YOUR_FIRST_HIT_ACHIEVEMENT_ID";
	public const string TARGET_50 = "YOUR_TARGET_50_ACHIEVEMENT_ID";
	public const string TARGET_100 = "YOUR_TARGET_100_ACHIEVEMENT_ID";
	public const string ARCHER_RAMPAGE = "YOUR_ARCHER_RAMPAGE_ACHIEVEMENT_ID";
	public const string FIRST_WIN = "YOUR_FIRST_WIN_ACHIEVEMENT_ID";
	public const string EVIL_KILL = "YOUR_EVIL_KILL_ACHIEVEMENT_ID";
	public const string EVIL_ENCOUNTERS = "YOUR_EVIL_ENCOUNTERS_ACHIEVEMENT_ID";
	public const string MINI_GAME_MASTER = "YOUR_MINI_GAME_MASTER_ACHIEVEMENT_ID";
	public const string SCORE_100 = "YOUR_SCORE_100_ACHIEVEMENT_ID";
	public const string SCORE_500 = "YOUR_SCORE_500_ACHIEVEMENT_ID";
	public const string SCORE_1000 = "YOUR_SCORE_1000_ACHIEVEMENT_ID";
	public const string SCORE_1500 = "YOUR_SCORE_1500_ACHIEVEMENT_ID";
	public const string SCORE_2500 = "YOUR_SCORE_2500_ACHIEVEMENT_ID";
	public const string COIN_BAGS_5 = "YOUR_COIN_BAGS_5_ACHIEVEMENT_ID";
	public const string ARROW_BAGS_5 = "YOUR_ARROW_BAGS_5_ACHIEVEMENT_ID";
	public const string FIRST_5_COINS = "YOUR_FIRST_5_COINS_ACHIEVEMENT_ID";
	public const string COINS_50 = "YOUR_COINS_50_ACHIEVEMENT_ID";
	public const string COINS_100 = "YOUR_COINS_100_ACHIEVEMENT_ID";
	public const string GOLD_RUSH = "YOUR_GOLD_RUSH_ACHIEVEMENT_ID";
	public const string KING_OF_GOLD = "YOUR_KING_OF_GOLD_ACHIEVEMENT_ID";
	public const string BOARD_MASTER = "YOUR_BOARD_MASTER_ACHIEVEMENT_ID";
	public const string I_AM_YELLOW = "YOUR_I_AM_YELLOW_ACHIEVEMENT_ID";
	public const string I_AM_RED = "YOUR_I_AM_RED_ACHIEVEMENT_ID";
	public const string I_AM_BLUE = "YOUR_I_AM_BLUE_ACHIEVEMENT_ID";
	public const string I_AM_WHITE = "YOUR_I_AM_WHITE_ACHIEVEMENT_ID";
	public const string I_AM_GREEN = "YOUR_I_AM_GREEN_ACHIEVEMENT_ID";
	public const string I_AM_Purple = "YOUR_I_AM_PURPLE_ACHIEVEMENT_ID";
	public const string LEVEL_STREAK_5 = "YOUR_LEVEL_STREAK_5_ACHIEVEMENT_ID";
	public const string LEVEL_STREAK_10 = "YOUR_LEVEL_STREAK_10_ACHIEVEMENT_ID";
	public const string LEVEL_STREAK_15 = "YOUR_LEVEL_STREAK_15_ACHIEVEMENT_ID";
	public const string LEVEL_STREAK_20 = "YOUR_LEVEL_STREAK_20_ACHIEVEMENT_ID";
	public const string LEVEL_STREAK_25 = "YOUR_LEVEL_STREAK_25_ACHIEVEMENT_ID";
	public const string LEVEL_STREAK_30 = "YOUR_LEVEL_STREAK_30_ACHIEVEMENT_ID";
	public const string FINEST_ARCHER = "YOUR_FINEST_ARCHER_ACHIEVEMENT_ID";
	public const string KING_OF_ARCHERY = "YOUR_KING_OF_ARCHERY_ACHIEVEMENT_ID";
	public const string GOD_OF_ARCHERY = "YOUR_GOD_OF_ARCHERY_ACHIEVEMENT_ID";
	public const string RATE_THIS_APP = "YOUR_RATE_THIS_APP_ACHIEVEMENT_ID";
	public const string SHARE_THIS_APP = "YOUR_SHARE_THIS_APP_ACHIEVEMENT_ID";
	public const string AVATAR_KING = "YOUR_AVATAR_KING_ACHIEVEMENT_ID";
	public const string NATURE_LOVER = "YOUR_NATURE_LOVER_ACHIEVEMENT_ID";

	/// <summary>
	/// Reports the achievement as complete by passing 100.0 as its progress to
	/// Social.ReportProgress, the value the Social API takes for fully earned.
	/// </summary>
	public static void UnlockAch(string achID)
	{
		// The callback drops the success flag, so a failed report is neither retried nor logged,
		// and the caller cannot learn of it.
		Social.ReportProgress(achID, 100.0, (bool success) => {});
	}
}
