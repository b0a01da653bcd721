/*
 * Moves an arm joint and two jaws while on-screen buttons are held. Each TouchDown method sets a
 * flag and the matching TouchUp method clears it. Update then turns the matching transform about
 * its local X axis at 10 degrees per second for as long as the flag stays set, clamped to a fixed
 * range. If both flags of a pair are set, the two steps cancel out.
 */
using UnityEngine;
using UnityEngine.UI;

public class LumberControllerHandler : MonoBehaviour {
	
	public GameObject lumberJoint1;
	public GameObject leftjaw;
	public GameObject rightjaw;
	
	private bool moveUp;
	private bool moveDown;
	private bool catchopen;
	private bool catchclose;

	
	public float lumberjointValue;
	public float leftJawValue;
	public float rightJawValue;

	public Slider moveslider;
	// Use this for initialization
	void Start () {


		moveUp = false;
		moveDown = false;
		catchopen = false;
		catchclose = false;
	}
	
	// Update is called once per frame
	void Update () {
		

			if (moveUp) {
				// Unity reports local angles from 0 to 360, so the range is written as 290–340. At
				// 60 fps each frame moves about 0.17 degrees.
				lumberJoint1.transform.localEulerAngles = new Vector3 (Mathf.Clamp (lumberJoint1.transform.localEulerAngles.x - 10 * Time.deltaTime, 290, 340), 0, 0);
			}
			

			if (moveDown) {
				lumberJoint1.transform.localEulerAngles = new Vector3 (Mathf.Clamp (lumberJoint1.transform.localEulerAngles.x + 10 * Time.deltaTime, 290, 340), 0, 0);
			}

			if (catchopen) {
			// Opening moves the right jaw toward 310 and the left jaw toward 40. Closing, below,
			// moves them back toward 359 and 0.
			rightjaw.transform.localEulerAngles = new Vector3 (Mathf.Clamp (rightjaw.transform.localEulerAngles.x - 10 * Time.deltaTime, 310, 359), 0, 0);
			leftjaw.transform.localEulerAngles = new Vector3 (Mathf.Clamp (leftjaw.transform.localEulerAngles.x + 10 * Time.deltaTime, 0, 40), 0, 0);
		}

			if (catchclose) {
				rightjaw.transform.localEulerAngles = new Vector3 (Mathf.Clamp (rightjaw.transform.localEulerAngles.x + 10 * Time.deltaTime, 310, 359), 0, 0);
				leftjaw.transform.localEulerAngles = new Vector3 (Mathf.Clamp (leftjaw.transform.localEulerAngles.x - 10 * Time.deltaTime, 0, 40), 0, 0);
			}
			

		
	}
	 public void TouchDownToUpLift()
	{
		moveUp = true;
	}
	 public void TouchUpToUpLift()
	{
		moveUp = false;
	}
	 public void TouchDownToDownLift()
	{
		moveDown = true;
	}
	 public void TouchupToDawnLift()
	{
		moveDown = false;
	}
	 public void TouchDownToOpenJaw()
	{
		catchopen = true;
	}
	 public void TouchUpToOpenJaw()
	{
		catchopen = false;
	}
	 public void TouchDownToCloseJaw()
	{
		catchclose = true;
	}
	 public void TouchUpToCloseJaw()
	{
		catchclose = false;
	}
	 public void changeMainJointValue(float value)
	{
		// Clamp with equal bounds always returns value, so X becomes value exactly, outside the
		// 290–340 range if value lies there. Y is kept and Z is set to zero.
		lumberJoint1.transform.localEulerAngles = new Vector3 (Mathf.Clamp (lumberJoint1.transform.localEulerAngles.x - 10 * Time.deltaTime, value, value), lumberJoint1.transform.localEulerAngles.y, 0);
	}
		
}
