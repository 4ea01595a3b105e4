/*
 * Drives timed balloon rounds. A self-restarting coroutine lowers miniTimer once per tick and
 * spawns one balloon per tick until the timer reaches zero, then sends SendElements with 5 to the
 * main camera. Pop mode adds bonus ticks at the start and, after a random wait, replaces one spawn
 * with a timer power-up.
 */
using UnityEngine;
using System.Collections;

public class MiniGame : MonoBehaviour
{
    public GameObject Panel_MiniTimer;
    public GameObject Txt_MiniTimer;

    /// <summary>
    /// Counted in ticks, not seconds. The first tick comes 2 s after start and the rest every 0.5
    /// s, so 90 ticks take 2 + 89 × 0.5 = 46.5 s.
    /// </summary>
    private int miniTimer = 90;
    private bool timerPU=false;
    private void Start()
    {
        timerPU = false;
    }

	private void Update () 
    {
	
	}

    private void StartMiniGame()
    {
        GameConstants.MiniGames++;
		iTweenEvent.GetEvent(Panel_MiniTimer,"Show").Play();
		StartCoroutine(SendBalloons(2.0f));
    }

	private void StartPopMode()
	{
        GameConstants.IsGameStarted = true;
		
		miniTimer += GameConstants.popModeTimer;
		Txt_MiniTimer.GetComponent<tk2dTextMesh>().text = miniTimer.ToString();
		Txt_MiniTimer.GetComponent<tk2dTextMesh>().Commit();
		
		iTweenEvent.GetEvent(Panel_MiniTimer,"Show").Play();
		StartCoroutine(SendBalloons(2.0f));
		StartCoroutine(SendTimerPU());
    }
	
	private void IncMiniTimer()
	{
		// 10 ticks extend the round by 5 s at the 0.5 s spacing.
		miniTimer += 10;
	}

    private IEnumerator SendBalloons(float delay)
    {
        yield return new WaitForSeconds(delay);

		miniTimer--;
		Txt_MiniTimer.GetComponent<tk2dTextMesh>().text = miniTimer.ToString();
		Txt_MiniTimer.GetComponent<tk2dTextMesh>().Commit();

        // 1 to 6, which selects the prefabs Balloon_01 to Balloon_06.
        int ballNo = Random.Range(1, 7);

        Vector3 newPos = new Vector3(Random.Range(-4f, 4f), -4.5f, -2f);

		
		if(GameConstants.gameMode==3) //HANDLE POP MODE :-)
		{
				// The flag is cleared when it is used, so each raise of the flag produces one
				// power-up.
				if(timerPU)
				{
					timerPU = false;
					Instantiate(Resources.Load("TimerPU"), newPos, Quaternion.identity);
				}
				else
				{
					Instantiate(Resources.Load("PopBalloon"), newPos, Quaternion.identity);
				}
		}
		else
		{
			Instantiate(Resources.Load("Balloon_0" + ballNo), newPos, Quaternion.identity);
		}
		
        if (miniTimer > 0)
        {
            StartCoroutine(SendBalloons(0.5f));
        }
        else
        {
            Camera.main.SendMessage("SendElements", 5);
        }

    }
	
	private IEnumerator SendTimerPU()
	{
		// Integer Random.Range, so the wait is a whole number of seconds from 15 to 29.
		yield return new WaitForSeconds(Random.Range(15,30));
		timerPU = true;
	}
}
