using UnityEngine;

/// <summary>
/// Controls the archer. While the arrow is held, the pointer aims the bow and the dragger's
/// position sets the draw, which chooses the force and matching hand and string sprites. Release
/// launches the arrow with that force, and during flight the arrow is turned to follow its
/// velocity. Flags in GameConstants order the cycle: a press arms the shot, a release shoots,
/// StopArrow freezes the arrow on a hit, and ResetArrow restores the resting pose.
/// </summary>
public class Ravan : MonoBehaviour
{
	public GameObject leftHand;
	public GameObject rightHand;
	public GameObject ravanHead;
	public GameObject ravanBody;
	
	public GameObject bowString;
    public GameObject arrow;
    public GameObject arrowDragger;
    public GameObject arrowSpwan;

    public LineRenderer stringLineTop;
    public LineRenderer stringLineBot;
    public GameObject SLT_Spwan;
    public GameObject SLB_Spwan;

	private Vector3 initialPos; 
	/// <summary>
	/// 2 for characters above 1, otherwise 1; selects the hand sprite set.
	/// </summary>
	private int  charRH=1;

    private void Awake()
	{
		ravanBody.GetComponent<tk2dSprite>().SetSprite("CharBody_"+GameConstants.currChar);
		
		if(GameConstants.currChar>1)
		{
			charRH=2;
		}
		else
		{
			charRH=1;
		}
		
        leftHand.GetComponent<tk2dSprite>().SetSprite("LH_Bow_"+charRH);
		arrow.transform.position = arrowSpwan.transform.position;
		arrow.transform.rotation = arrowSpwan.transform.rotation;
    }

    private void Start()
    {
        // The spawn's starting local position, which ResetSetup restores.
        initialPos = arrowSpwan.transform.localPosition;
    }

    private void Update()
    { 
        if (GameConstants.IsAllTrue())
        {
            if (GameConstants.IsArrowShot)
            {
                // Turns the arrow along its velocity, so it tilts as gravity bends its path.
                arrow.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(arrow.rigidbody.velocity.y,  arrow.rigidbody.velocity.x) * Mathf.Rad2Deg);
            }
            if(GameConstants.IsArrowTouched && !GameConstants.IsArrowShot && !GameConstants.IsTargetHit)
            {
                HandleBow();
                // Keeps the arrow on the spawn point while the bow is drawn.
                arrow.transform.position = arrowSpwan.transform.position;
                arrow.transform.rotation = arrowSpwan.transform.rotation;
            }
        }
    }

    private void HandleBow()
    {
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 diff = mouseWorldPos - leftHand.transform.position;
        // The negated difference aims away from the pointer, so pulling behind the archer points
        // the bow forward.
        float angle = Mathf.Atan2(-diff.y, -diff.x) * Mathf.Rad2Deg;

        // Outside -15 to 60 degrees (both ends excluded) the arms keep their last angle; the head
        // turns half as far.
        if (angle < 60 && angle > -15)
        {
            leftHand.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            rightHand.transform.rotation = leftHand.transform.rotation;
            ravanHead.transform.rotation = Quaternion.AngleAxis(angle / 2, Vector3.forward);
        }

        if (arrowDragger.transform.localPosition.x>=-0.94f && arrowDragger.transform.localPosition.x<=-0.20f)
        {
       
            // Maps dragger x from -0.94 to -0.20 onto spawn x from 0 to 0.74.
            arrowSpwan.transform.localPosition = new Vector3(arrowDragger.transform.localPosition.x+0.94f, 0.09f, -1);

            float currPos = arrowSpwan.transform.localPosition.x;
            int val=1;

            // Bands run down from 0.74: an undrawn bow gives 1 and a full draw near 0 gives 9. For
            // example, a dragger at -0.55 puts the spawn at 0.39, which falls in the 0.30 band, so
            // val is 6.
            if (currPos>=0.74f)
            {
                val = 1;
            }
            else if (currPos >= 0.70f)
            {
                val = 2;
            }
            else if (currPos >= 0.60f)
            {
                val = 3;
            }
            else if (currPos >= 0.50f)
            {
                val = 4;
            }
            else if (currPos >= 0.40f)
            {
                val = 5;
            }
            else if (currPos >= 0.30f)
            {
                val = 6;
            }
            else if (currPos >= 0.20f)
            {
                val = 7;
            }
            else if (currPos >= 0.10f)
            {
                val = 8;
            }
            else if (currPos >= 0.00f)
            {
                val = 9;
            }
            // Ranges from 200 to 1800; val 6 gives 1200, which ArrowReleased uses.
            GameConstants.pullForce =val*200;
			
			// Sprite names join the character and the step, e.g. RH10006 and s10006.
			rightHand.GetComponent<tk2dSprite>().SetSprite("RH"+charRH+"000"+val);
			bowString.GetComponent<tk2dSprite>().SetSprite("s1000"+val);
        }
		
    }

    private void ArrowPressed()
    {
        // Ignores presses while a hit is pending, so the arrow can't be drawn again until
        // ResetArrow runs.
        if (GameConstants.IsArrowTouched == false && GameConstants.IsTargetHit==false)
        {
            GameConstants.IsArrowTouched = true;
        }
    }

    private void ArrowReleased()
    {
        if (GameConstants.IsArrowTouched)
        {
            arrow.rigidbody.useGravity = true;
            // Pushes along the arrow's local x axis, the aimed direction, with the force from the
            // last HandleBow call.
            arrow.rigidbody.AddForce(arrow.transform.right * GameConstants.pullForce);
			
			rightHand.GetComponent<tk2dSprite>().SetSprite("RH"+charRH+"0010");
			bowString.GetComponent<tk2dSpriteAnimator>().Play();

            // Turned back on by ResetArrow.
            arrowDragger.rigidbody.collider.enabled = false;
            ResetSetup();
            // Setting this flag stops Update from snapping the arrow back to the spawn point.
            GameConstants.IsArrowShot = true;
            GameConstants.IsArrowTouched = false;
            GameObject.Find("SfxManager").SendMessage("PlayClip", "ArrowShoot");
        }
    }


    /// <summary>
    /// Stretches both string lines from their anchors to the spawn point.
    /// </summary>
    private void LineRendererSetup()
    {
        stringLineTop.SetPosition(0, SLT_Spwan.transform.position);
        stringLineBot.SetPosition(0, SLB_Spwan.transform.position);

        stringLineTop.SetPosition(1, arrowSpwan.transform.position);
        stringLineBot.SetPosition(1, arrowSpwan.transform.position);
    }
	
    private void StopArrow()
    {
        // Blocks both aiming in Update and new presses until ResetArrow clears it.
        GameConstants.IsTargetHit = true;
        GameConstants.IsArrowShot = false;
        arrow.rigidbody.useGravity = false;
        arrow.rigidbody.velocity = Vector3.zero;
        arrow.rigidbody.angularVelocity = Vector3.zero;

        arrow.renderer.enabled=true;
    }

    private void ResetArrow()
    {
        GameConstants.IsArrowTouched = false;
        GameConstants.IsTargetHit = false;

        Color tempCol = arrow.GetComponent<tk2dSprite>().color;
        // Restores full opacity.
        tempCol.a = 1.0f;
        arrow.GetComponent<tk2dSprite>().color = tempCol;
        

        arrow.transform.position = arrowSpwan.transform.position;
        arrow.transform.rotation = arrowSpwan.transform.rotation;

		rightHand.GetComponent<tk2dSprite>().SetSprite("RH"+charRH+"0001");
		bowString.GetComponent<tk2dSprite>().SetSprite("s10001");
		
		ResetSetup();
        arrowDragger.rigidbody.collider.enabled = true;
    }

    private void ResetSetup()
    {
        arrowSpwan.transform.localPosition = initialPos;
        // -0.2 is the undrawn end of the dragger's range, which matches draw step 1.
        arrowDragger.transform.localPosition = new Vector3(-0.2f, 0.09f, -1f);
    }
}
