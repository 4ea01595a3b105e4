using UnityEngine;

/// <summary>
/// Best scores, stars and unlocks by level number, kept in PlayerPrefs.
/// </summary>
public static class ScoreManager
{
	public static int GetScoreFor(int level)
	{
		return PlayerPrefs.GetInt("CR_Score_"+level);
	}

	public static int GetStarsFor(int level)
	{
		return PlayerPrefs.GetInt("CR_Stars_"+level);
	}

	public static bool IsLevelUnlocked(int level)
	{
		return PlayerPrefs.GetInt("CR_Unlocked_"+level)==1;
	}

	/// <summary>
	/// Keeps the best score and the best stars, and opens the next level.
	/// </summary>
	public static void SetScoreFor(int level, int score, int stars)
	{
		if(score > GetScoreFor(level))
			PlayerPrefs.SetInt("CR_Score_"+level, score);
		if(stars > GetStarsFor(level))
			PlayerPrefs.SetInt("CR_Stars_"+level, stars);
		PlayerPrefs.SetInt("CR_Unlocked_"+(level+1), 1);
		PlayerPrefs.Save();
	}

	// Levels 1 to 30 only: Classic (0) and Pop mode (1001) have boards of their own.
	public static int TotalScore()
	{
		int total = 0;
		for(int i=1 ; i<=30 ; i++) total += GetScoreFor(i);
		return total;
	}

	public static int TotalStars()
	{
		int total = 0;
		for(int i=1 ; i<=30 ; i++) total += GetStarsFor(i);
		return total;
	}

	/// <summary>
	/// Clears every level number the game stores, from Classic (0) to Pop mode's next (1002).
	/// </summary>
	public static void ClearAll()
	{
		for(int i=0 ; i<=1002 ; i++)
		{
			PlayerPrefs.DeleteKey("CR_Score_"+i);
			PlayerPrefs.DeleteKey("CR_Stars_"+i);
			PlayerPrefs.DeleteKey("CR_Unlocked_"+i);
		}
	}
}
