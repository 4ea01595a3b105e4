/*
 * Runs one in-game scene of the archery game. Awake lays out the HUD for the mode and level, and
 * the start buttons lead to StartGame2, which starts the timer and the first wave through
 * SendElements. Hits come back through HandleScore, which updates score, coins and arrows and
 * feeds the next wave through SendPU and SendElements. The level ends in ShowWinPanel or
 * ShowLosePanel. The win path drives a star reveal and a per-frame score count-up from Update, and
 * both paths finish in CheckForAch. Most state lives in the static GameConstants and LevelData,
 * which Awake resets and reloads.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

public class Game : MonoBehaviour 
{
	public GameObject BG_0;
	public GameObject BG_1;
	public GameObject BG_Fade;
	public GameObject Panel_Common;
	public GameObject Panel_Target;
	public GameObject Panel_Pause;
	public GameObject Panel_Win;
	public GameObject Panel_Lose;
	public GameObject Panel_PopMode;
	public GameObject Panel_MiniGame;
	public GameObject Txt_Lose;
	public GameObject Txt_Tip;
	public GameObject Curr_Score;
	public GameObject Curr_Coins;
	public GameObject Curr_Arrows;
	public GameObject Txt_BullsEye;
	public GameObject Txt_Balloons;
	public GameObject LevelScore;
	public GameObject HighScore;
	public GameObject TotalScore;
	public GameObject Txt_LvlNo;
	public GameObject Txt_LvlDesc;
	public GameObject Txt_LvlDesc_Pause;
	public GameObject Txt_Data;
	public GameObject Txt_ETC;
	private int currScore;
	/// <summary>
	/// Starting arrows for a level. StartGame2 adds the arrows held in GameConstants.currArrows to
	/// this.
	/// </summary>
	private int currArrows = 5;
	private int currHS;
	private int totalScore;
	private int currStars;
	private int arrowsUsed;
	/// <summary>
	/// True means no score count-up is pending. SetFinalScore or ShowStars sets it false to start
	/// ShowScore, and ShowScore sets it true when done.
	/// </summary>
	private bool DoneShowingScore = true;
	private int gameTimer;
	private float scoreCounter;
	/// <summary>
	/// Number of bullseyes and balloons left to count down in SendPU. It sets when a coin bag
	/// drops.
	/// </summary>
	private int nmbrOfElements;
	/// <summary>
	/// In levels with evils this holds the evil count rather than the bullseye count, and the HUD
	/// counter shows progress against it.
	/// </summary>
	private int totalBullsEye;
	private int totalBalloons;
	/// <summary>
	/// Indexes into LevelData.nmbrOfCoinsAtPos and nmbrOfArrowsAtPos. Both start at 1, so the first
	/// bag collected reads slot 1, not slot 0.
	/// </summary>
	private int currCoinBags = 1;
	private int currArrowBags = 1 ;


	void Awake()
	{
		// Clears the shared static state before anything reads it, so counters and flags from the
		// previous scene don't carry over.
		GameConstants.ResetAll();
		GameObject.Find("PersistantManager").SendMessage("GALogScreen","GameMode_"+GameConstants.gameMode);

		BG_0.GetComponent<tk2dSprite>().SetSprite("BG_"+GameConstants.currBG+"0");
		BG_1.GetComponent<tk2dSprite>().SetSprite("BG_"+GameConstants.currBG+"1");

		LevelData.SetLevelData(GameConstants.currLevel);

		// Mode 3 hides the arrow, bullseye and balloon panels by moving them to (-100,-100,100),
		// off screen. It also pushes the lower-left anchor back to z=30.
		if(GameConstants.gameMode==3)
		{
			GameObject anchor = GameObject.Find("Anchor (LowerLeft)");
			anchor.transform.position = new Vector3(anchor.transform.position.x, anchor.transform.position.y, 30);
			GameObject.Find("Panel_Arrows").transform.position = new Vector3(-100,-100, 100);
			GameObject.Find("Panel_BullsEye").transform.position = new Vector3(-100,-100, 100);
			GameObject.Find("Panel_Balloons").transform.position = new Vector3(-100,-100, 100);
			SetText(GameObject.Find("TotalCoinsPopMode"),GameConstants.totalCoins.ToString());
		}
		else if(GameConstants.currLevel==0)
		{
			SetText(Txt_LvlNo,"Classic");
			GameObject.Find("Panel_BullsEye").transform.position = new Vector3(-100,-100, 100);
			GameObject.Find("Panel_Balloons").transform.position = new Vector3(-100,-100, 100);
		}
		else 
		{
			// In levels with evils the bullseye counter switches to the evil icon and counts
			// evils, and the balloon panel is moved away.
			if(LevelData.nmbrOfEvils>0)
			{
				totalBullsEye = LevelData.nmbrOfEvils;
				GameObject.Find("Panel_BullsEye/Sp_Evil").renderer.enabled = true;
				GameObject.Find("Panel_BullsEye/Sp_Bull").renderer.enabled = false;
				GameObject.Find("Panel_Balloons").transform.position = new Vector3(-100,-100, 100);
			}
				else
			{
				totalBullsEye = LevelData.nmbrOfBullsEye;
				totalBalloons = LevelData.nmbrOfBalloons;
			}
			SetText(Txt_BullsEye,"0/"+totalBullsEye);
			SetText(Txt_Balloons,"0/"+totalBalloons);
			SetText(Txt_LvlNo,"Level "+GameConstants.currLevel);
		}

		SetText(Txt_LvlDesc,LevelData.desc);
		SetText(Txt_LvlDesc_Pause,LevelData.desc);
		SetText(Curr_Coins,GameConstants.totalCoins.ToString());
		LoopManager.SetSoundGraphic();

		GameObject.Find("PersistantManager").SendMessage("GALogScreen","InGameScreen");

		// Reads the stored high score for this level. ShowScore compares the count-up against it
		// to decide whether to overwrite the HighScore text.
		currHS = ScoreManager.GetScoreFor(GameConstants.currLevel);
		totalScore = ScoreManager.TotalScore();
		SetText(HighScore,currHS.ToString());
		SetText(TotalScore,totalScore.ToString());

		StartCoroutine(CheckInternet());
	}


	/// <summary>
	/// Pop mode opens its own panel with the fade. Every other mode opens the target panel through
	/// HandlePanels.
	/// </summary>
	void ShowTarget()
	{
		GameObject.Find("LoopManager").SendMessage("PlayLoop","BG_InGame");
		iTweenEvent.GetEvent(GameObject.Find("LoopManager"), "Raise").Play();

		if(GameConstants.gameMode==3)
		{
			GameObject.Find("BG_Fade").SendMessage("Show");
			iTweenEvent.GetEvent(Panel_PopMode, "Show").Play();
		}
		else
		{
			HandlePanels("Show", Panel_Target);
		}
	}

	void Update()
	{

		// ShowScore runs every frame between the moment DoneShowingScore turns false and the
		// moment the count-up reaches the score.
		if(!DoneShowingScore && GameConstants.IsGameWon)
		{
			ShowScore();
		}
	}

	/// <summary>
	/// Checks reachability every 5 seconds for the life of the scene, by starting a fresh copy of
	/// itself each time. It hides Panel_FM when any network is reachable and shows it when none is.
	/// </summary>
	IEnumerator CheckInternet()
	{
		yield return new WaitForSeconds(5.0f);

		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
		   Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			iTweenEvent.GetEvent(GameObject.Find("Panel_FM"), "Hide").Play();
		}
		else if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			iTweenEvent.GetEvent(GameObject.Find("Panel_FM"), "Show").Play();
		}

		StartCoroutine(CheckInternet());
	}

	/// <summary>
	/// Buys 10 more pop-mode seconds for the price shown in Txt_ETC, which must parse as an
	/// integer. Each purchase raises the next price by 50. For example, 100 coins buys one at 100
	/// and the next costs 150.
	/// </summary>
	void IncreasePopSeconds()
	{
		int price = int.Parse(Txt_ETC.GetComponent<tk2dTextMesh>().text);

		if(GameConstants.totalCoins>=price)
		{
			GameConstants.popModeTimer += 10;
			GameConstants.totalCoins -= price;
			SetText(GameObject.Find("TotalCoinsPopMode"),GameConstants.totalCoins.ToString());
			SetText(Curr_Coins,GameConstants.totalCoins.ToString());
			SetText(Txt_ETC,(price+50).ToString());
		}
		else
		{
			//Not enough coins...
			EtceteraAndroid.showAlert("Short of Coins..!!!", "You don't have enough coins to buy...!!!", "OK");
		}
	}

	void StartPopMode()
	{
		HandlePanels("Hide", Panel_PopMode);
		GameObject.Find("MiniGame").SendMessage("StartPopMode");
	}

	/// <summary>
	/// The first play of level 0 or level 1 hides the target panel and sends DragComplete to the
	/// tutorial instead of starting. The CR_ flag is then set, so later runs go straight to
	/// StartGame2. PlayerPrefs.GetInt returns 0 for a missing key, which counts as not seen.
	/// </summary>
	void StartGame()
	{
		if(PlayerPrefs.GetInt("CR_Classic")<1 && GameConstants.currLevel==0)
		{
			HandlePanels("Hide", Panel_Target);
			GameObject.Find("Panel_Tutorial").SendMessage("DragComplete");
			GameObject.Find("BG_Fade").SendMessage("Show");
			PlayerPrefs.SetInt("CR_Classic",1);
		}
		else if(PlayerPrefs.GetInt("CR_Arcade")<1 && GameConstants.currLevel==1)
		{
			HandlePanels("Hide", Panel_Target);
			GameObject.Find("Panel_Tutorial").SendMessage("DragComplete");
			GameObject.Find("BG_Fade").SendMessage("Show");
			PlayerPrefs.SetInt("CR_Arcade",1);
		}
		else
		{
			StartGame2();
		}
	}


	void StartGame2()
	{
		// Adds the arrows held in GameConstants.currArrows and zeroes them so they aren't added
		// twice. For example, 3 held arrows give 5 + 3 = 8.
		currArrows = currArrows + GameConstants.currArrows;
		GameConstants.currArrows = 0;
		SetText(Curr_Arrows,currArrows.ToString());

		GameConstants.IsGameStarted = true;
		HandlePanels("Hide", Panel_Target);
		HandlePanels("Hide", GameObject.Find("Btn_TutStart"));

		nmbrOfElements = LevelData.nmbrOfBullsEye + LevelData.nmbrOfBalloons;
		StartCoroutine(GameTimer());
		SendElements(2);
	}


	/// <summary>
	/// Counts elapsed seconds by restarting itself every second. WaitForSeconds uses scaled time,
	/// so Pause with timeScale 0 stops the count.
	/// </summary>
	IEnumerator GameTimer()
	{
		yield return new WaitForSeconds(1f);
		gameTimer++;
		StartCoroutine(GameTimer());
	}


	void SetBalloonText()
	{
		SetText(Txt_Balloons,totalBalloons-LevelData.nmbrOfBalloons+"/"+totalBalloons);
	}
	/// <summary>
	/// Writes the remaining level counts to Txt_Data as a readable dump. It runs after every hit
	/// and after a reload in SendElements.
	/// </summary>
	void LevelDataValues()
	{
		string dataString = "CurrLevel = "+GameConstants.currLevel+"\nBullsEye = "+LevelData.nmbrOfBullsEye+"\nBalloons = "+LevelData.nmbrOfBalloons+
							"\nArrowBags = "+LevelData.nmbrOfArrowBags+"\nCoinBags = "+LevelData.nmbrOfCoinBags+"\nBlackBalloons = "+LevelData.isBlackBalloon+
							"\nMiniGame = "+LevelData.isGoldenBalloon;

		SetText(Txt_Data,dataString);
	}


	/// <summary>
	/// Runs on each balloon or bullseye hit. A coin bag drops when the count of elements left is 1
	/// more than a multiple of 5, or is 1 or less, and bags remain. With 11 elements, bags can drop
	/// at counts 11, 6 and 1.
	/// </summary>
	void SendPU()
	{
		if(nmbrOfElements%5==1 || nmbrOfElements<=1)
		{
			if(LevelData.nmbrOfCoinBags>0)
			{		
				Vector3 newPos = new Vector3(UnityEngine.Random.Range(-0.6f, 4f),-4.5f,-5f);
				LevelData.nmbrOfCoinBags--;
				Instantiate(Resources.Load("Balloon_21"), newPos, Quaternion.identity);
			}
		}

		nmbrOfElements--;
		GameConstants.TotalTargets++;
	} 

	/// <summary>
	/// Chooses the next wave in priority order: bullseyes first, then balloons, then evils, then
	/// one golden balloon if the mini game hasn't started. When none remain it calls ShowWinPanel.
	/// An elementNo of 1 reloads the level data before choosing, and pop mode goes straight to the
	/// win panel.
	/// </summary>
	void SendElements(int elementNo)
	{
		Debug.Log("Curr Level = "+GameConstants.currLevel+" elementNo= "+elementNo);

		if(GameConstants.gameMode==3)
		{
			GameConstants.stopBalloons = true;
			ShowWinPanel();
		}
		else if(elementNo==1)
		{
			LevelData.SetLevelData(GameConstants.currLevel);
			SendElements(2);
			LevelDataValues();
		}
		else
		{
		Vector3 tempPos = new Vector3(UnityEngine.Random.Range(-0.6f, 4f),-4.5f,-2f);

		// Bullseye waves set stopBalloons so the balloon loop in SendBalloons doesn't run at the
		// same time.
		if(LevelData.nmbrOfBullsEye>0)
		{
			GameConstants.stopBalloons = true;
			GameObject.Find("BullsEye").SendMessage("HandleBullsEye");	
		}
		else if(LevelData.nmbrOfBalloons>0)
		{
			GameConstants.stopBalloons = false;
			StartCoroutine(SendBalloons(0));
		}
			else if(LevelData.nmbrOfEvils>0)
		{
			GameConstants.evilSpawnPos  = new Vector3(UnityEngine.Random.Range(0.1f, 4),UnityEngine.Random.Range(-2, 2),-2f);
			ShowEvilChar();
		}
		else if(LevelData.isGoldenBalloon && !GameConstants.IsMiniGameStarted)
		{
				LevelData.isGoldenBalloon = false;
				Instantiate(Resources.Load("Balloon_07"), tempPos, Quaternion.identity);
		}
		else
		{
			GameConstants.stopBalloons = true;
			ShowWinPanel();
		}
		}
	}

	/// <summary>
	/// Spawns one balloon after the delay. Random.Range(1, 7) on ints gives 1 to 6, picking
	/// Balloon_01 to Balloon_06. While balloons remain and stopBalloons is false it schedules
	/// itself again, every 3 seconds below level 20 and every 2 seconds from level 20 on.
	/// </summary>
	IEnumerator SendBalloons(int delay)
	{
		yield return new WaitForSeconds(delay);
		int ballNo = UnityEngine.Random.Range(1, 7);
		Vector3 newPos = new Vector3(UnityEngine.Random.Range(-0.6f, 4f),-4.5f,-2f);

		// The black balloon replaces a normal one once, when exactly 6 balloons remain. Clearing
		// the flag keeps it from spawning again.
		if(LevelData.nmbrOfBalloons==6 && LevelData.isBlackBalloon)
		{
			LevelData.isBlackBalloon = false;
			Instantiate(Resources.Load("Balloon_08"), newPos, Quaternion.identity);
		}
		else
		{
			Instantiate(Resources.Load("Balloon_0" + ballNo), newPos, Quaternion.identity);
		}

		if(LevelData.nmbrOfBalloons>0  && !GameConstants.stopBalloons)
		{
			int balloonTimer = (GameConstants.currLevel<20)?3:2;
			StartCoroutine(SendBalloons( balloonTimer ));
		}

	}

	/// <summary>
	/// Pop-mode hits give one coin per 10 points, using integer division. For example, 45 points
	/// give 4 coins.
	/// </summary>
	void HandlePopModeScore(int score)
	{
		currScore += score;
		GameConstants.totalCoins += (score/10);
		SetText(Curr_Score,currScore.ToString());
		SetText(Curr_Coins,GameConstants.totalCoins.ToString());
	}


	/// <summary>
	/// Takes a hit code. Codes 1 to 6 are balloon colours and are tallied for achievements. Code 7
	/// opens the mini game, 8 spawns an evil character, 9 kills one, and 21 and 22 are the coin and
	/// arrow bags. Any other value above 9 except 91 counts as a bullseye worth that value divided
	/// by 10.
	/// </summary>
	void HandleScore(int targetNumber)
	{
		int extraScore = 0;

		switch(targetNumber)
		{
		case 1:
			GameConstants.WhiteBalloons++;
			break;
		case 2:
			GameConstants.YellowBalloons++;
			break;
		case 3:
			GameConstants.BlueBalloons++;
			break;
		case 4:
			GameConstants.GreenBalloons++;
			break;
		case 5:
			GameConstants.RedBalloons++;
			break;
		case 6:
			GameConstants.PurpleBalloons++;
			break;
		}


		// A hit value of -1 spends an arrow only when GameConstants.IsAllTrue holds. Only 1 to 6
		// are balloons.
		if(targetNumber==-1 && GameConstants.IsAllTrue())
		{
			HandleArrows();
		}
		else if(targetNumber>=1 && targetNumber<=6)
		{
			currScore += 50;
			GameConstants.totalCoins += 5;
			SendPU();
		}
		else if(targetNumber==7)
		{
			ShowMiniGamePopUp();
		}
		else if(targetNumber==8)
		{
			GameConstants.totalCoins += 100;
			GameConstants.stopBalloons = true;
			ShowEvilChar();
		}
		else if(targetNumber==9)
		{
			if(LevelData.nmbrOfEvils>0) 
			{
				extraScore = 150;
			}
			LevelData.nmbrOfEvils--;
			GameConstants.EvilsKilled++;
			GameConstants.stopBalloons = false;
			GameConstants.totalCoins += 100;
		}
		else if(targetNumber==21)
		{
			GameConstants.totalCoins += LevelData.nmbrOfCoinsAtPos[currCoinBags];
			currCoinBags++;
		}
		else if(targetNumber==22)
		{
			currArrows += LevelData.nmbrOfArrowsAtPos[currArrowBags];
			currArrowBags++;
		}

		// Codes of 9 or less, and 91, 21 and 22, stop and reset the arrow. This includes a -1 that
		// spent no arrow.
		if(targetNumber<=9 || targetNumber==91 || targetNumber==21 || targetNumber==22)
		{
		 if(targetNumber==21)
				GameConstants.CoinBags++;

		 if(targetNumber==22)
				GameConstants.ArrowBags++;

			GameConstants.IsPUActive = false;
			SendMessage("StopArrow");
			SendMessage("ResetArrow");
		}
		else
		{
			GameConstants.BullsEyeCount++;
			LevelData.nmbrOfBullsEye--;
			SendPU();
			SendMessage("StopArrow");

			extraScore = targetNumber/10;


			if(extraScore>=50) 
			{
				GameConstants.totalCoins += extraScore/10;
			}
		}

		currScore += extraScore;
		SetText(Curr_Score,currScore.ToString());
		SetText(Curr_Coins,GameConstants.totalCoins.ToString());
		SetText(Curr_Arrows,currArrows.ToString());

		// The counter shows hits against the total, counting evils in evil levels and bullseyes
		// otherwise. For example, 4 totals with 1 left shows 3/4.
		if(LevelData.nmbrOfEvils>0)
			SetText(Txt_BullsEye,(totalBullsEye-LevelData.nmbrOfEvils).ToString()+"/"+totalBullsEye);
		else
			SetText(Txt_BullsEye,(totalBullsEye-LevelData.nmbrOfBullsEye).ToString()+"/"+totalBullsEye);

		LevelDataValues();
	}


	/// <summary>
	/// Spends one arrow. When the count drops to exactly 2 and arrow bags remain, an arrow bag
	/// balloon is spawned.
	/// </summary>
	void HandleArrows()
	{
		currArrows--;
		arrowsUsed++;

		SetText(Curr_Arrows,currArrows.ToString());

		if(LevelData.nmbrOfArrowBags>0 && currArrows==2)
		{
			Vector3 newPos = new Vector3(UnityEngine.Random.Range(-0.6f, 4f),-4.5f,-2f);
			LevelData.nmbrOfArrowBags--;
			Instantiate(Resources.Load("Balloon_22"), newPos, Quaternion.identity);
		}

		// Running out of arrows stops the balloons. In level 0 this ends the run on the win panel,
		// with the score, and in other levels on the lose panel.
		if(currArrows<=0)
		{
			GameConstants.stopBalloons = true;
			Debug.Log("Game Lost");
			if(GameConstants.currLevel==0)
				{
				ShowWinPanel();
				}
			else{
				ShowLosePanel();
				}
		}
	}

	void ShowEvilChar()
	{
		if(GameConstants.IsSoundEnabled)
		{
			GameObject.Find("EvilLaugh").audio.Play();
		}
		Instantiate(Resources.Load("Evil"), GameConstants.evilSpawnPos, Quaternion.identity);
	}

	void ShowMiniGamePopUp()
	{
		HandlePanels("Show", Panel_MiniGame);
	}

	void StartMiniGame()
	{
		GameObject anchor = GameObject.Find("Anchor (LowerLeft)");
		anchor.transform.position = new Vector3(anchor.transform.position.x, anchor.transform.position.y, 30);

		GameConstants.IsMiniGameStarted = true;
		HandlePanels("Hide", Panel_MiniGame);
		GameObject.Find("MiniGame").SendMessage("StartMiniGame");
	}

	/// <summary>
	/// Marks the level as won in LevelStreak, which CheckForAch later scans for streaks. It shows
	/// the panel before SetFinalScore works out the stars.
	/// </summary>
	void ShowWinPanel()
	{
		ChangeBGSound("BG_Win");
		
		GameConstants.LevelStreak[GameConstants.currLevel] = 1;
		GameConstants.IsGameWon = true;
		HandlePanels("Show", Panel_Win);
		SetFinalScore();
	}
	void ShowLosePanel()
	{
		ChangeBGSound("BG_Lose");
		GameConstants.LevelStreak[GameConstants.currLevel] = 0;
		GameConstants.IsGameLost = true;
		// Random.Range(0,4) on ints gives 0 to 3, so GameConstants.Tip needs at least four
		// entries.
		SetText(Txt_Tip,GameConstants.Tip[UnityEngine.Random.Range(0,4)]);
		HandlePanels("Show", Panel_Lose);
		CheckForAch();
	}

	/// <summary>
	/// BG_Intro only switches the loop. Any other clip stops the loop, plays the clip once and
	/// brings the intro loop back 2 seconds later through PlayIntro.
	/// </summary>
	void ChangeBGSound(string sfx)
	{
		if(sfx=="BG_Intro"){
			GameObject.Find("LoopManager").SendMessage("PlayLoop","BG_Intro");
				return;
			}

		GameObject.Find("LoopManager").audio.Stop();
		GameObject.Find("SfxManager").SendMessage("PlayClip",sfx);
		StartCoroutine(PlayIntro());
	}

	IEnumerator PlayIntro()
	{
		yield return new WaitForSeconds(2f);
		GameObject.Find("LoopManager").audio.Play();
		iTweenEvent.GetEvent(GameObject.Find("LoopManager"), "Raise").Play();
		GameObject.Find("LoopManager").SendMessage("PlayLoop","BG_Intro");
	}


	/// <summary>
	/// Stars come from arrowsUsed: 4 or more gives 1 star, 2 to 3 give 2, and 0 to 1 give 3. Each
	/// star adds 100 points, so 3 arrows used adds 2 × 100 = 200. The total is saved before the
	/// panel text and the leaderboard report.
	/// </summary>
	void SetFinalScore()
	{
		if(arrowsUsed>=4)
		{
			currStars = 1;
		}
		else if(arrowsUsed<4 && arrowsUsed>1)
		{
			currStars = 2;
		}
		else if(arrowsUsed<=1)
		{
			currStars = 3;
		}
		currScore += currStars*100;

		ScoreManager.SetScoreFor(GameConstants.currLevel,currScore,currStars);
		
		int lbScore = 0;
		string lbID = string.Empty;

		// Levels 0 and 1001 have no stars, next-level button or total score. They report this
		// level's score and start the count-up at once. Other levels reveal stars first and report
		// the total score.
		if(GameConstants.currLevel==0 || GameConstants.currLevel==1001)
		{
			for(int i=1 ; i<=3 ; i++)
			{
				GameObject.Find("Star_"+i).renderer.enabled = false;
			}
			GameObject.Find("Panel_Win/Btn_NextLevel").SetActive(false);
			GameObject.Find("Panel_Score/Txt_TS").renderer.enabled = false;
			TotalScore.renderer.enabled = false;
			SetText(Txt_Lose,"Your Score");

			lbScore = ScoreManager.GetScoreFor(GameConstants.currLevel);
			if(GameConstants.currLevel==0)
				lbID = "YOUR_CLASSIC_LEADERBOARD_ID";
			else
				lbID = "YOUR_CARNIVAL_LEADERBOARD_ID";

			DoneShowingScore = false;

		}
		else
		{
		SetText(Txt_Lose,"You Won");
		StartCoroutine(ShowStars(1));
		lbScore = ScoreManager.TotalScore();
		lbID = "YOUR_ADVENTURES_LEADERBOARD_ID";
		}

		Debug.Log("Level = "+GameConstants.currLevel+"\nCurr Score = "+ScoreManager.GetScoreFor(GameConstants.currLevel));

		Social.ReportScore(lbScore,lbID,s=>{return;});
	}

	/// <summary>
	/// Lights one star every 0.3 seconds up to currStars, which is always at least 1. It then
	/// clears DoneShowingScore so Update starts the count-up.
	/// </summary>
	IEnumerator ShowStars(int starCount)
	{
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("Star_"+starCount).GetComponent<tk2dSprite>().SetSprite("star01");

		if(starCount < currStars)
		{
			starCount++;
			StartCoroutine(ShowStars(starCount));
		}
		else
		{
			DoneShowingScore = false;
		}
	}

	/// <summary>
	/// Each frame adds half the score times deltaTime, so the count-up takes about 2 seconds at any
	/// score. For example, 600 points at 60 fps rise by about 5 per frame. A score of 0 finishes on
	/// the first frame.
	/// </summary>
	void ShowScore()
	{
		float targetScore = currScore;
		if(scoreCounter < targetScore)
		{
			scoreCounter += (targetScore * Time.deltaTime)/2;
		}
		else
		{
			// The count-up finishes on reaching the target, clamped to the exact score. Only at
			// that point are the total score and the achievements shown.
			DoneShowingScore = true;
			scoreCounter = targetScore;	
			SetText(TotalScore,ScoreManager.TotalScore().ToString());
			CheckForAch();
		}
	
		string scoreS = Mathf.FloorToInt(scoreCounter).ToString();
		SetText(LevelScore,scoreS);

		if(scoreCounter > currHS)
		{
			SetText(HighScore,scoreS);
		}
	}


	/// <summary>
	/// Setting timeScale to 0 also freezes every WaitForSeconds coroutine here, including the
	/// timer, balloon spawns and star reveal, until Resume.
	/// </summary>
	void Pause()
	{
		Time.timeScale = 0;
		GameConstants.IsGamePaused = true;
		HandlePanels("Show", Panel_Pause);
	}
	void Resume()
	{
		Time.timeScale = 1;
		GameConstants.IsGamePaused = false;
		HandlePanels("Hide", Panel_Pause);
	}
	void HandleSound()
	{
		GameObject.Find("LoopManager").SendMessage("HandleSound");
	}

	/// <summary>
	/// Resets timeScale first, since a paused game would otherwise carry a frozen clock into the
	/// next scene. Case 4 moves to the next level, except at level 30, which returns to the intro
	/// screen.
	/// </summary>
	void SceneChange(int sceneNo)
	{
		Time.timeScale = 1;
		GameConstants.ResetAll();
		ChangeBGSound("BG_Intro");
		switch(sceneNo)
		{
			case 1:
			GameConstants.NextScene="05_InGameScreen";
			Application.LoadLevel("05_InGameScreen");
			break;

			case 2:
				Application.LoadLevel("02_IntroScreen");
				break;

			case 3:
			Application.LoadLevel("04_LevelSelectScreen");
			break;

			case 4:
				if(GameConstants.currLevel==30)
				{
				Application.LoadLevel("02_IntroScreen");
				}
				else
				{
					GameConstants.currLevel++;
					GameConstants.NextScene="05_InGameScreen";
					Application.LoadLevel("05_InGameScreen");
				}
			break;

			case 5:
			Application.LoadLevel("03_StoreScreen");
			break;
		}
	}


	void RateUs()
	{
		Achievements.UnlockAch(Achievements.RATE_THIS_APP);

		Application.OpenURL("market://details?id=com.alvatia.chotaravaan");
	}

	/// <summary>
	/// Builds an Android send intent with a plain-text message and starts it from Unity's current
	/// activity. The share achievement unlocks once the intent has started.
	/// </summary>
	void ShowShare()
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<AndroidJavaObject>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<AndroidJavaObject>("EXTRA_TEXT"), 
		                                     "Check out this cool new game Chota Ravaan Archery at: https://play.google.com/store/apps/details?id=com.alvatia.chotaravaan");
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
		
		Achievements.UnlockAch(Achievements.SHARE_THIS_APP);
	}

	/// <summary>
	/// Signs in only when no earlier call has set IsGPSAuthenticated. The result is cached there so
	/// later calls open the leaderboard directly.
	/// </summary>
	void ShowLB()
	{
		if(GameConstants.IsGPSAuthenticated)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			Social.localUser.Authenticate((bool success) => {
				if (success) 
				{
					GameConstants.IsGPSAuthenticated = true;
					Social.ShowLeaderboardUI();
				}
				else
				{
					GameConstants.IsGPSAuthenticated = false;
				}
				
			});
		}

	}
	void ShowACH()
	{
		if(GameConstants.IsGPSAuthenticated)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			Social.localUser.Authenticate((bool success) => {
				if (success) 
				{
					GameConstants.IsGPSAuthenticated = true;

					Social.ShowAchievementsUI();
				}
				else
				{
					GameConstants.IsGPSAuthenticated = false;
				}
				
			});
		}
	}


	/// <summary>
	/// A value of 1 shows the instructions and any other value hides them. IsPopUpShown tracks
	/// which one is current.
	/// </summary>
	void HandleInstructions(int val)
	{
		string eventName = string.Empty;

		if(val==1){ GameConstants.IsPopUpShown = true; eventName = "Show"; }
		else {GameConstants.IsPopUpShown = false; eventName = "Hide";}
		iTweenEvent.GetEvent(GameObject.Find("Panel_Instructions"), eventName).Play();
	}

	/// <summary>
	/// Plays the named iTween event on the given panel and on Panel_Common, and sends the same name
	/// to BG_Fade. The name, such as Show or Hide, must exist on both objects.
	/// </summary>
	void HandlePanels(string val, GameObject obj)
	{
		iTweenEvent.GetEvent(obj, val).Play();
		iTweenEvent.GetEvent(Panel_Common, val).Play();
		GameObject.Find("BG_Fade").SendMessage(val);
	}
	/// <summary>
	/// Commit applies the new text to the tk2d text mesh.
	/// </summary>
	void SetText(GameObject obj,string txt)
	{
		obj.GetComponent<tk2dTextMesh>().text = txt;
		obj.GetComponent<tk2dTextMesh>().Commit();
	}

	/// <summary>
	/// Runs when a level ends, and also when the win count-up finishes. It advances the ad and
	/// review counters and unlocks every achievement whose threshold the running totals have
	/// reached.
	/// </summary>
	private void CheckForAch()
	{
		iTweenEvent.GetEvent(GameObject.Find("Btn_RateUs"), "Show").Play();
		GameConstants.inGameCounter++;

		// Runs in levels 0 and 1001 and on losses. loseCounter alternates between the two ad
		// messages, one run each.
		if(GameConstants.currLevel==0 || GameConstants.currLevel==1001 || GameConstants.IsGameLost)
		{
			if(GameConstants.loseCounter==0)
			{
				GameConstants.loseCounter = 1;
				GameObject.Find("PersistantManager").SendMessage("ShowAdColonyVd",1);
			}
			else
			{
				GameConstants.loseCounter = 0;
				GameObject.Find("PersistantManager").SendMessage("ShowAdmobInterstitialAd",false);
			}
		}
		else if(GameConstants.IsGameWon && GameConstants.currLevel>0)
		{
			GameConstants.winCounter++;

			if(GameConstants.winCounter==2)
			{
				GameObject.Find("PersistantManager").SendMessage("ShowAdmobInterstitialAd",false);
			}
			else if(GameConstants.winCounter==4)
			{
				GameObject.Find("PersistantManager").SendMessage("ShowAdColonyVd",2);
				GameConstants.winCounter=0;
			}
		}

		// The review prompt shows on every 5th call. The handler removes itself once it runs, or
		// in OnDestroy when the prompt was put off, which avoids adding duplicates across prompts.
		if(GameConstants.inGameCounter==5)
		{
			GameConstants.inGameCounter = 0;

		EtceteraAndroidManager.askForReviewWillOpenMarketEvent +=  HandleaskForReviewWillOpenMarketEvent;
			EtceteraAndroid.askForReviewSetButtonTitles( "Remind me later", "No Thanks!", "Yes, Rate it!" );
			EtceteraAndroid.askForReviewNow("Rate Us..!!","Do you Love this Game..??", false);
		}

		if(GameConstants.TotalTargets>=1)
		{
			Achievements.UnlockAch(Achievements.FIRST_HIT);
		}

		if(GameConstants.TotalTargets>=50)
		{
			Achievements.UnlockAch(Achievements.TARGET_50);
		}
		if(GameConstants.TotalTargets>=100)
		{
			Achievements.UnlockAch(Achievements.TARGET_100);
		}
		if(GameConstants.TotalTargets>=500)
		{
			Achievements.UnlockAch(Achievements.ARCHER_RAMPAGE);
		}

		if(GameConstants.IsGameWon)
		{
			Achievements.UnlockAch(Achievements.FIRST_WIN);
		}

		if(GameConstants.EvilsKilled>=1)
		{
			Achievements.UnlockAch(Achievements.EVIL_KILL);
		}
		if(GameConstants.EvilsKilled>=10)
		{
			Achievements.UnlockAch(Achievements.EVIL_ENCOUNTERS);
		}

		if(GameConstants.MiniGames>=10)
		{
			Achievements.UnlockAch(Achievements.MINI_GAME_MASTER);
		}

		if(currScore>=100)
		{
			Achievements.UnlockAch(Achievements.SCORE_100);
		}
		if(currScore>=500)
		{
			Achievements.UnlockAch(Achievements.SCORE_500);
		}
		if(currScore>=1000)
		{
			Achievements.UnlockAch(Achievements.SCORE_1000);
		}
		if(currScore>=1500)
		{
			Achievements.UnlockAch(Achievements.SCORE_1500);
		}
		if(currScore>=2500)
		{
			Achievements.UnlockAch(Achievements.SCORE_2500);
		}

		if(GameConstants.CoinBags>=5)
		{
			Achievements.UnlockAch(Achievements.COIN_BAGS_5);
		}
		if(GameConstants.ArrowBags>=5)
		{
			Achievements.UnlockAch(Achievements.ARROW_BAGS_5);
		}

		if(GameConstants.totalCoins>=5)
		{
			Achievements.UnlockAch(Achievements.FIRST_5_COINS);
		}
		if(GameConstants.totalCoins>=50)
		{
			Achievements.UnlockAch(Achievements.COINS_50);
		}
		if(GameConstants.totalCoins>=100)
		{
			Achievements.UnlockAch(Achievements.COINS_100);
		}
		if(GameConstants.totalCoins>=500)
		{
			Achievements.UnlockAch(Achievements.GOLD_RUSH);
		}
		if(GameConstants.totalCoins>=1000)
		{
			Achievements.UnlockAch(Achievements.KING_OF_GOLD);
		}

		if(GameConstants.BullsEyeCount>=50)
		{
			Achievements.UnlockAch(Achievements.BOARD_MASTER);
		}

		if(GameConstants.YellowBalloons>=50)
		{
			Achievements.UnlockAch(Achievements.I_AM_YELLOW);
		}
		if(GameConstants.RedBalloons>=50)
		{
			Achievements.UnlockAch(Achievements.I_AM_RED);
		}
		if(GameConstants.BlueBalloons>=50)
		{
			Achievements.UnlockAch(Achievements.I_AM_BLUE);
		}
		if(GameConstants.WhiteBalloons>=50)
		{
			Achievements.UnlockAch(Achievements.I_AM_WHITE);
		}
		if(GameConstants.GreenBalloons>=50)
		{
			Achievements.UnlockAch(Achievements.I_AM_GREEN);
		}
		if(GameConstants.PurpleBalloons>=50)
		{
			Achievements.UnlockAch(Achievements.I_AM_Purple);
		}

		//Level Streaks
		if(GameConstants.currLevel>=30)
		{
			int tempCounter = 0;
			for(int i=0 ; i<30 ; i++)
			{
				if(GameConstants.LevelStreak[GameConstants.currLevel-i]==1)
				{
					tempCounter++;
				}
				else
				{
					tempCounter=0;
				}
			}

			if(tempCounter == 30)
			{
				Achievements.UnlockAch(Achievements.LEVEL_STREAK_30);
			}
		}

		if(GameConstants.currLevel>=25)
		{
			int tempCounter = 0;
			for(int i=0 ; i<25 ; i++)
			{
				if(GameConstants.LevelStreak[GameConstants.currLevel-i]==1)
				{
					tempCounter++;
				}
				else
				{
					tempCounter=0;
				}
			}

			if(tempCounter == 25)
			{
				Achievements.UnlockAch(Achievements.LEVEL_STREAK_25);
			}
		}

		if(GameConstants.currLevel>=20)
		{
			int tempCounter = 0;
			for(int i=0 ; i<20 ; i++)
			{
				if(GameConstants.LevelStreak[GameConstants.currLevel-i]==1)
				{
					tempCounter++;
				}
				else
				{
					tempCounter=0;
				}
			}

			if(tempCounter == 20)
			{
				Achievements.UnlockAch(Achievements.LEVEL_STREAK_20);
			}
		}

		if(GameConstants.currLevel>=15)
		{
			int tempCounter = 0;
			for(int i=0 ; i<15 ; i++)
			{
				if(GameConstants.LevelStreak[GameConstants.currLevel-i]==1)
				{
					tempCounter++;
				}
				else
				{
					tempCounter=0;
				}
			}

			if(tempCounter == 15)
			{
				Achievements.UnlockAch(Achievements.LEVEL_STREAK_15);
			}
		}

		if(GameConstants.currLevel>=10)
		{
			int tempCounter = 0;
			for(int i=0 ; i<10 ; i++)
			{
				if(GameConstants.LevelStreak[GameConstants.currLevel-i]==1)
				{
					tempCounter++;
				}
				else
				{
					tempCounter=0;
				}
			}

			if(tempCounter == 10)
			{
				Achievements.UnlockAch(Achievements.LEVEL_STREAK_10);
			}
		}

		if(GameConstants.currLevel>=5)
		{
			int tempCounter = 0;
			for(int i=0 ; i<5 ; i++)
			{
				if(GameConstants.LevelStreak[GameConstants.currLevel-i]==1)
				{
					tempCounter++;
				}
				else
				{
					tempCounter=0;
				}
			}

			if(tempCounter == 5)
			{
				Achievements.UnlockAch(Achievements.LEVEL_STREAK_5);
			}
		}

		if(ScoreManager.IsLevelUnlocked(16))
		{
			Achievements.UnlockAch(Achievements.FINEST_ARCHER);
		}
		if(ScoreManager.TotalStars()>=30)
		{
			Achievements.UnlockAch(Achievements.KING_OF_ARCHERY);
		}
		if(ScoreManager.TotalStars()>=90)
		{
			Achievements.UnlockAch(Achievements.GOD_OF_ARCHERY);
		}
	}

	/// <summary>
	/// Runs when the review prompt opens the store. It unlocks the rate achievement and
	/// unsubscribes, so the next prompt doesn't add a second copy.
	/// </summary>
	void HandleaskForReviewWillOpenMarketEvent()
	{
		Achievements.UnlockAch(Achievements.RATE_THIS_APP);
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= HandleaskForReviewWillOpenMarketEvent;
	}

	void OnDestroy()
	{
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= HandleaskForReviewWillOpenMarketEvent;
	}
}
