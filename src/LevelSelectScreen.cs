/*
 * Runs the level-select screen. It picks the page shown at start, toggles the next and previous
 * buttons, and either starts a level or returns to the intro.
 */
using UnityEngine;

public class LevelSelectScreen : MonoBehaviour
{
	public GameObject Panel_LS;
	public GameObject Btn_Next;
	public GameObject Btn_Prev;

    private void Start()
    {
    	Time.timeScale=1;
       
		GameObject.Find("PersistantManager").SendMessage("GALogScreen", "LevelSelectScreen");

		// Once level 16 is open, the screen starts on the second page.
		if(ScoreManager.IsLevelUnlocked(16))
		{
			HandlePrevNext(1);
		}
		else
		{
			HandlePrevNext(-1);
		}

    }

    private void Update()
    {

    }

    private void HandlePrevNext(int val)
    {
    	// A val of 1 plays the panel's Next tween and leaves only Prev active; any other value
    	// plays Prev and leaves only Next active.
    	string movePanel = (val==1)?"Next":"Prev";
    	bool showNext = val==1;


    	Btn_Next.renderer.enabled = !showNext;
    	Btn_Next.GetComponent<tk2dButton>().enabled = !showNext;

    	Btn_Prev.renderer.enabled = showNext;
    	Btn_Prev.GetComponent<tk2dButton>().enabled = showNext;


    	iTweenEvent.GetEvent(Panel_LS,movePanel).Play();

    }

    private void OpenLevel(int lvlNmbr)
    {
    	// Stores mode 1 and the level in static fields, so they are still set after the scene
    	// load.
    	GameConstants.gameMode = 1;
    	GameConstants.currLevel = lvlNmbr;

    	GameConstants.NextScene = "05_InGameScreen";
    	Application.LoadLevel("05_InGameScreen");
    }

    private void ShowIntroScreen()
    {
        Application.LoadLevel("02_IntroScreen");
    }
}
