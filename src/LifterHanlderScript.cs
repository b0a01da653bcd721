/*
 * Moves a lifter object up or down along its local Y axis while press/release handler pairs keep a
 * direction flag set. Start chooses the lifter from the "SelectedBus" preference: 1 selects
 * Lifter1 and 2 selects Lifter2. Any other value keeps the lifter set in the inspector. Each
 * frame, the height changes by 0.5 units per second and is clamped between 1.16 and 3.9. If both
 * flags are set, the two moves cancel out.
 */
using UnityEngine;

public class LifterHanlderScript : MonoBehaviour
{
    public GameObject lifter;
    public GameObject Lifter1;
    public GameObject Lifter2;
    private float speed=2f;
    public Transform position;

    private bool moveUp=false;
    private bool moveDown=false;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("SelectedBus",1)==1)
        {
            lifter = Lifter1;
        }
        if (PlayerPrefs.GetInt("SelectedBus", 1) == 2)
        {
            lifter = Lifter2;
        }
        speed=2f;
        moveUp=false;
        moveDown=false;
    }

    // Update is called once per frame
    void Update()
    {
        if (moveUp)
        {
            print("MoveUP");
            // For example, holding up for two seconds from 1.16 reaches 2.16. The clamp stops the
            // lifter at 3.9, and on the first move it also pulls any starting height that is
            // outside the range into range.
            lifter.transform.localPosition = new Vector3(lifter.transform.localPosition.x, Mathf.Clamp(lifter.transform.localPosition.y + (Time.deltaTime*0.5f), 1.16f, 3.9f), lifter.transform.localPosition.z);
        }
        if (moveDown)
        {
            print("MoveDOWN");
            lifter.transform.localPosition = new Vector3(lifter.transform.localPosition.x, Mathf.Clamp(lifter.transform.localPosition.y - (Time.deltaTime*0.5f), 1.16f, 3.9f), lifter.transform.localPosition.z);
        }
    }


    /// <summary>
    /// The flag stays true until TouchUpToUpLift is called, so each press handler needs its
    /// matching release event.
    /// </summary>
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

}
