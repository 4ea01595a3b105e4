/*
 * Handles the intro menu through messages: Start logs the screen to analytics, and each handler
 * loads a scene, with PlayRound first setting the mode and level that the in-game scene reads.
 */
using UnityEngine;

public class IntroScreen : MonoBehaviour
{
	private void Start()
	{
		GameObject.Find("PersistantManager").SendMessage("GALogScreen", "IntroScreen");
	}

	private void ShowLevelSelect()
	{
		Application.LoadLevel("04_LevelSelectScreen");
	}

	private void PlayClassic()
	{
		PlayRound(2, 0);
	}

	private void PlayPopMode()
	{
		// LevelData and SetFinalScore know Pop mode by level 1001.
		PlayRound(3, 1001);
	}

	private void PlayRound(int mode, int level)
	{
		GameConstants.gameMode = mode;
		GameConstants.currLevel = level;

		GameConstants.NextScene = "05_InGameScreen";
		Application.LoadLevel("05_InGameScreen");
	}

	private void ShowStore()
	{
		Application.LoadLevel("03_StoreScreen");
	}

	private void ShowMoreScreen()
	{
		Application.LoadLevel("06_MoreScreen");
	}
}
