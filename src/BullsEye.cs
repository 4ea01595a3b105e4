using UnityEngine;
using System.Collections;

/// <summary>
/// The board. Game sends HandleBullsEye for each board of the level; a hit scores by ring.
/// </summary>
public class BullsEye : MonoBehaviour
{
	/// <summary>
	/// Rings are 0.1 wide from the centre out: 500, 400, 300, 200, and 100 for the rest of the board.
	/// </summary>
	public float ringWidth = 0.1f;

	void HandleBullsEye()
	{
		transform.position = new Vector3(Random.Range(2f, 5f), Random.Range(-2f, 2f), -2f);
		iTweenEvent.GetEvent(gameObject, "Show").Play();

		// Boards are flagged by the count still to hit, which is this board's number.
		if(LevelData.isBullsEyeMovable[LevelData.nmbrOfBullsEye]==1)
		{
			iTweenEvent.GetEvent(gameObject, "Move").Play();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(!GameConstants.IsArrowShot)
			return;

		Vector3 offset = other.transform.position - transform.position;
		offset.z = 0;
		int ring = Mathf.Min(4, Mathf.FloorToInt(offset.magnitude / ringWidth));
		Camera.main.SendMessage("HandleScore", 500 - ring*100);
		StartCoroutine(NextBoard());
	}

	IEnumerator NextBoard()
	{
		yield return new WaitForSeconds(1f);
		iTweenEvent.GetEvent(gameObject, "Hide").Play();
		Camera.main.SendMessage("ResetArrow");
		Target.SendNextElement();
	}
}
