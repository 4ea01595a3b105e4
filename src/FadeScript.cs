/*
 * Fades a tk2dSprite's alpha by 0.015 per step, one step every FadeTimer seconds, toward FadeValue
 * in the direction of FadeType. On the splash scene it starts after FadeDelay seconds, from 0 or
 * 1; Show and Hide instead fade between 0 and 0.4 and play iTween events.
 */
using System.Collections;
using UnityEngine;

public class FadeScript : MonoBehaviour
{
    public int FadeDelay;
    public int FadeType;//1 is for fadein and -1 for fadeout
    public float FadeValue;
    public float FadeTimer;

    private float counter;

    void Start()
    {
        if (Application.loadedLevelName == "01_SplashScreen")
            FadeGO();
    }
    void Update()
    {

    }

    void FadeGO()
    {
        if (FadeType > 0)
            counter = 0f;
        else
            counter = 1f;
        StartCoroutine(ApplyDelay());
    }

    private void Hide()
    {
        FadeValue = 0f;
        FadeType = -1;
        counter = 0.4f;
        StartCoroutine(StartFading());
    }

    private void Show()
    {
        FadeValue = 0.4f;
        FadeType = 1;
        counter = 0f;
        iTweenEvent.GetEvent(gameObject, "Show").Play();
        StartCoroutine(StartFading());
    }

    IEnumerator ApplyDelay()
    {
        yield return new WaitForSeconds(FadeDelay);
        StartCoroutine(StartFading());
               
    }
    IEnumerator StartFading()
    {
        // The colour is read before the wait, so its RGB at that moment is written back
        // afterwards.
        Color tempAlpha = this.GetComponent<tk2dSprite>().color;
        yield return new WaitForSeconds(FadeTimer);
        
        // Fading in from 0 to 0.4 takes 27 steps, since 0.015 × 27 = 0.405.
        counter += (0.015f * FadeType);
        tempAlpha.a = counter;
         
        this.GetComponent<tk2dSprite>().color = tempAlpha;        
        // Each step starts a fresh coroutine; any FadeType other than 1 or -1 stops after one
        // step.
        if ((counter < FadeValue && FadeType == 1) || (counter > FadeValue && FadeType == -1))
        {
            StartCoroutine(StartFading());
        }
        else
        {
            if (FadeType == -1)
                iTweenEvent.GetEvent(gameObject, "Hide").Play();

        }
    }
}
