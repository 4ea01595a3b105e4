/*
 * Switches the More screen between numbered panels by moving them along z. While Panel_02 is
 * current, it writes the two progress bar values into TempTest as "sfx / vol" every frame.
 */
using UnityEngine;

public class MoreScreen : MonoBehaviour
{

    public GameObject OverlayBG;

    public GameObject PB_SFX;
    public GameObject PB_VOL;

    public GameObject TempTest;

    GameObject currPanel;
    GameObject prevPanel;
    private void Start()
    {
        currPanel = GameObject.Find("Panel_01");
    }

    private void Update()
    {
        
        // currPanel is set in Start, so Update depends on an object named Panel_01 existing.
        if (currPanel.name == "Panel_02")
        {
            float val = PB_SFX.GetComponent<tk2dUIProgressBar>().Value;

            TempTest.GetComponent<tk2dTextMesh>().text = val.ToString();
            TempTest.GetComponent<tk2dTextMesh>().Commit();


            float val2 = PB_VOL.GetComponent<tk2dUIProgressBar>().Value;

            TempTest.GetComponent<tk2dTextMesh>().text += " / " + val2.ToString();
            TempTest.GetComponent<tk2dTextMesh>().Commit();
        }
    }
    private void HandleItems(int val)
    {
        // val is appended after a 0, so values 1 to 9 produce names such as Bg_OverlayerBox02 and
        // Panel_02.
        OverlayBG.GetComponent<tk2dSprite>().SetSprite("Bg_OverlayerBox0"+val);

        prevPanel = currPanel;

        // Moving the old panel to z 5 and the new one to -1 puts the new panel in front without
        // disabling either.
        prevPanel.transform.localPosition = new Vector3(prevPanel.transform.localPosition.x,prevPanel.transform.localPosition.y,5.0f);

        currPanel = GameObject.Find("Panel_0" + val);

        currPanel.transform.localPosition = new Vector3(currPanel.transform.localPosition.x, currPanel.transform.localPosition.y, -1.0f);

    }

    private void ShowIntroScreen()
    {
        Application.LoadLevel("02_IntroScreen");
    }
}
