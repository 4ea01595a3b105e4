/*
 * Plays a series of dog animations one after another. After the last one it hides the loading text
 * and sends ShowTarget to the UI camera.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public GameObject[] Dog;
	public GameObject Txt_Loading;

	/// <summary>
	/// Index of the dog that is playing. It runs from 0 to 8, so Dog needs at least 9 entries.
	/// </summary>
	int dogCounter=0;

	// Use this for initialization
	void Start () 
	{
		Time.timeScale=1;

		iTweenEvent.GetEvent(GameObject.Find("LoopManager"), "Lower").Play();

		PlayDogAnim();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	private void PlayDogAnim()
	{
		Debug.Log("dogCounter = "+dogCounter);
		Dog[dogCounter].renderer.enabled = true;
		Dog[dogCounter].GetComponent<tk2dSpriteAnimator>().AnimationCompleted += DogAnimCompletedEvent;
		Dog[dogCounter].GetComponent<tk2dSpriteAnimator>().Play();
	}

	private void DogAnimCompletedEvent(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		Dog[dogCounter].renderer.enabled = false;
		// Detached so that this dog's animator stops calling back once the next dog is playing.
		Dog[dogCounter].GetComponent<tk2dSpriteAnimator>().AnimationCompleted -= DogAnimCompletedEvent;
		if(dogCounter<8)
		{
			dogCounter++;
			PlayDogAnim();
		}
		else
		{
			Txt_Loading.renderer.enabled = false;
			GameObject.Find("UICamera").SendMessage("ShowTarget");
		}
	
	}

}
