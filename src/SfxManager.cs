using UnityEngine;

/// <summary>
/// Sound effects, on the persistent SfxManager object with its AudioSource.
/// </summary>
public class SfxManager : MonoBehaviour
{
	void PlayClip(string clipName)
	{
		if(GameConstants.IsSoundEnabled)
		{
			audio.PlayOneShot((AudioClip)Resources.Load(clipName, typeof(AudioClip)));
		}
	}
}
