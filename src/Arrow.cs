using UnityEngine;

/// <summary>
/// An arrow in flight that leaves the screen is a miss; Game then spends it and resets it.
/// </summary>
public class Arrow : MonoBehaviour
{
	public float screenHalfWidth = 7f;
	public float screenHalfHeight = 5f;

	void Update()
	{
		if(GameConstants.IsArrowShot &&
		   (Mathf.Abs(transform.position.x) > screenHalfWidth || Mathf.Abs(transform.position.y) > screenHalfHeight))
		{
			Camera.main.SendMessage("HandleScore", -1);
		}
	}
}
