/*
 * The first collider tagged Log to enter this trigger is parented to the JawCenter object and
 * moved to newLog's position. Its physics components are then removed so it moves with the jaws.
 */
using UnityEngine;

public class LoghandlerScript : MonoBehaviour
{

    private GameObject JawCenter;
    public GameObject newLog;
    private bool isLogAttached;
    
    void Start()
    {
        isLogAttached = false;
        JawCenter = GameObject.Find("JawCenter");
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.GetComponent<Collider>().tag.Equals("Log") && !isLogAttached)
        {
            AttachLog(other.gameObject);
        }
    }

    void AttachLog(GameObject logObj)
    {
        // Set before anything else and never cleared, so any later Log that enters is ignored.
        isLogAttached = true;
        logObj.transform.parent = JawCenter.transform;
        logObj.transform.position = newLog.transform.position;
        // The log becomes a trigger without a Rigidbody, so it no longer collides physically and
        // only follows its parent.
        logObj.GetComponent<Collider>().isTrigger = true;
        Destroy(logObj.GetComponent<ConstantForce>());
        Destroy(logObj.GetComponent<Rigidbody>());

        // Once a log is held, the object named LumberJack responds to physics again.
        GameObject.Find("LumberJack").GetComponent<Rigidbody>().isKinematic = false;

    }
}
