/*
 * When a level-select button's level is open, turns it into an unlocked icon and shows its stars
 * and number. Locked icons keep the sprite and button state set in the scene.
 */
using UnityEngine;

public class LevelSelectIcon : MonoBehaviour
{
    private int  lvlNmbr;

    private void Start()
    {
        // The button's Argument doubles as the level number.
        lvlNmbr = GetComponent<tk2dButton>().Argument;

        if(lvlNmbr==1 || ScoreManager.IsLevelUnlocked(lvlNmbr))
        {
        	GetComponent<tk2dSprite>().SetSprite("each_levelBoard");
        	GetComponent<tk2dButton>().enabled = true;

        	// Swapping z moves the lock art behind and brings the unlocked art to the front.
        	transform.Find("Lock").localPosition = new Vector3(0,0,1);
        	transform.Find("Unlocked").localPosition = new Vector3(0,0,-1);

        	int starsFor = ScoreManager.GetStarsFor(lvlNmbr);
        	// Shows children Star_1 up to Star_n for n earned stars; with 0 stars the loop doesn't
        	// run.
        	for(int i=1;i<=starsFor;i++)
        	{
        		transform.Find("Unlocked/Star_"+i).renderer.enabled=true;
        	}
            transform.Find("Unlocked/Level_No").GetComponent<tk2dTextMesh>().text = lvlNmbr.ToString();
            transform.Find("Unlocked/Level_No").GetComponent<tk2dTextMesh>().Commit();
        }
    }

    private void Update()
    {
     
    }
}
