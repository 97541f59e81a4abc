/*
 * Snaps this object between local x 0 and 5.4 on horizontal mouse swipes, judged by the screen
 * pixels between press and release. The tween runs after every completed press, so a short tap
 * re-snaps to the current target.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;


public class ScrollingLevels : MonoBehaviour
{


    public Camera guiCam;
    public  bool onScroll;
    public Vector3 lastScrollPos;
    public Vector3 curScrollPos;

    public Vector2 lastScrollPixel;
    public Vector2 curScrollPixel;

    public  float threshHold;
	public float threshHoldPixel;
    public float to = 0;
    
   
	public Vector3 limitsMin;
	public Vector3 limitsMax;
    public Material[] matPageToggle;
	public float storeX;
	public float calTime;

	// Use this for initialization
	void Start ()
	{

		limitsMin = new Vector3 (-0.5f, 0, 0);
	
		guiCam = GameObject.FindGameObjectWithTag ("GUICamera").camera;


	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown (0) && !onScroll)
		{
			ScrollStart ();
		}
		if (Input.GetMouseButtonUp (0))
		{
			ScrollStop();
		}
	}
		

	public void ScrollStart()
	{
		onScroll = true;
		lastScrollPos = guiCam.ScreenToWorldPoint (_IxlaVelInput.MousePosition);
		storeX = transform.localPosition.x;
		lastScrollPixel = Input.mousePosition;
	}

	public void ScrollStop()
	{
		if (!onScroll) 
			return;
		curScrollPos = guiCam.ScreenToWorldPoint (_IxlaVelInput.MousePosition);
		curScrollPixel = Input.mousePosition;

		threshHold = (curScrollPos.x - lastScrollPos.x) * 0.4f;
		threshHoldPixel = curScrollPixel.x - lastScrollPixel.x;

		// More than 10 pixels left selects 5.4, and more than 10 right selects 0; anything within
		// 10 keeps the target. Example: a press at x 300 and release at 250 gives -50, so 5.4. The
		// world-space threshHold is stored but does not choose the page.
		if (threshHoldPixel < -10)
		{
			if(to == 0)
			{
				to = 5.4f;
			}
		}
		else if(threshHoldPixel > 10)
		{
			if (to != 0) 
			{
				to = 0;
			}
		} 

		iTween.MoveTo (gameObject, iTween.Hash ("x", to, "time", 0.5f,"isLocal",true));
		onScroll = false;
	}
}
