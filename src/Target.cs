using UnityEngine;

/// <summary>
/// On each prefab an arrow can hit. targetNumber is what Game.HandleScore gets: balloon colours 1 to
/// 6, golden 7, black 8, Evil 9, coin bag 21 and arrow bag 22.
/// </summary>
public class Target : MonoBehaviour
{
	public int targetNumber;
	public float speed;

	void Update()
	{
		if(GameConstants.IsAllTrue())
		{
			transform.Translate(0, Time.deltaTime * speed, 0);
		}

		if(GameConstants.IsGameWon || transform.position.y >= 6f)
		{
			// A golden balloon that leaves unhit lets the level go on without the mini game.
			if(targetNumber==7 && !GameConstants.IsGameWon)
			{
				SendNextElement();
			}
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(!GameConstants.IsArrowShot)
			return;

		Camera.main.SendMessage("HandleScore", targetNumber);

		if(targetNumber<=6 && LevelData.nmbrOfBalloons>0)
		{
			LevelData.nmbrOfBalloons--;
			Camera.main.SendMessage("SetBalloonText");
			if(LevelData.nmbrOfBalloons==0)
			{
				SendNextElement();
			}
		}
		else if(targetNumber==9)
		{
			SendNextElement();
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Classic reloads its data once its boards and balloons are spent, so that it ends only when
	/// the arrows run out.
	/// </summary>
	public static void SendNextElement()
	{
		bool reload = GameConstants.currLevel==0 && LevelData.nmbrOfBullsEye<=0 && LevelData.nmbrOfBalloons<=0;
		Camera.main.SendMessage("SendElements", reload ? 1 : 2);
	}
}
