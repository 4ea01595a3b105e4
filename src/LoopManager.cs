/*
 * Plays music on this object's AudioSource only while IsSoundEnabled is on; HandleSound flips that
 * shared flag, starts or stops playback and updates the Btn_Sound sprite to match.
 */
using UnityEngine;

/// <summary>
/// The music, on the persistent LoopManager object with its AudioSource.
/// </summary>
public class LoopManager : MonoBehaviour
{
	void PlayLoop(string loopName)
	{
		audio.clip = (AudioClip)Resources.Load(loopName, typeof(AudioClip));

		if(GameConstants.IsSoundEnabled)
		{
			audio.Play();
		}
	}

	void HandleSound()
	{
		GameConstants.IsSoundEnabled = !GameConstants.IsSoundEnabled;

		if(GameConstants.IsSoundEnabled)
		{
			audio.Play();
		}
		else
		{
			audio.Stop();
		}
		SetSoundGraphic();
	}

	public static void SetSoundGraphic()
	{
		string sprite = GameConstants.IsSoundEnabled ? "Btn_SoundOn" : "Btn_SoundOff";
		GameObject.Find("Btn_Sound").GetComponent<tk2dSprite>().SetSprite(sprite);
	}
}
