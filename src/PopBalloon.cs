using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a pop-mode balloon upward while a ten-step bar fills. The balloon pops by itself when the
/// bar is full, and popping it earlier scores more. The time power-up variant skips the bar and
/// adds time instead of score.
/// </summary>
public class PopBalloon : MonoBehaviour
{
	public GameObject PointsBar;

    private tk2dSpriteAnimator animPopBalloon;
    private float speed;
    private int ballNmbr, barCount = 1;

    public bool IsTimePU;

    private void Awake()
    {
        ballNmbr = Random.Range(1, 7);

        // Sprite name is the colour followed by 10001; colour 3 gives "310001".
        GetComponent<tk2dSprite>().SetSprite(ballNmbr + "10001");

        animPopBalloon = GetComponent<tk2dSpriteAnimator>();

        speed = Random.Range(2f, 2.6f);
		
		// IsTimePU is read in Awake, which runs inside Instantiate, so only the prefab's value
		// affects this check.
		if(!IsTimePU)
		{
			StartCoroutine(HandlePointsBar(1.0f));
		}
    }

    private void Update()
    {
        if (GameConstants.IsAllTrue())
        {
            transform.Translate(0, Time.deltaTime * speed, 0);
        }

        if (GameConstants.IsGameWon || transform.position.y >= 6f)
        {
            Destroy(gameObject);
        }

    }

	private IEnumerator HandlePointsBar(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// The first step comes 1 s after spawn and the rest every 0.2 s, so evilbar_10 shows at
		// 2.8 s and the balloon pops itself.
		PointsBar.GetComponent<tk2dSprite>().SetSprite("evilbar_"+barCount);
		if(barCount>=10)	
		{
			PopBalloonAnim();
		}
		else
		{
			barCount++;
			StartCoroutine(HandlePointsBar(0.2f));
		}
	}

    private void OnBalloonPopped()
    {
        // Stops the bar so it can't start a second pop animation.
        StopAllCoroutines();
        GameObject.Find("SfxManager").SendMessage("PlayClip", "BalloonPop");
        if(!IsTimePU)
        {
        // Popping before the first step scores 100. While evilbar_1 shows, barCount is already 2,
        // giving 90. Once evilbar_9 shows, the score drops to 10.
        Camera.main.SendMessage("HandlePopModeScore", (110-(barCount*10)));
        }
        else
        {
            GameObject.Find("MiniGame").SendMessage("IncMiniTimer");
        }
        PopBalloonAnim();
    }

    private void PopBalloonAnim()
    {
        animPopBalloon.Play("Balloon_0" + ballNmbr);
        animPopBalloon.AnimationCompleted += AnimCompleted;
    }

    private void AnimCompleted(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        Destroy(gameObject);
    }
}
