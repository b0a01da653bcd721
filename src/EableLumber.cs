/*
 * Switches from the on-foot setup to the lumber vehicle when a collider tagged "challan" enters
 * this trigger. It points the vehicle camera at lumbercom and lumberRotationCom, selects vehicle
 * 1, shows the game buttons and lumberjackcontrol, and hides the player and the other cameras.
 */
using UnityEngine;

public class EableLumber : MonoBehaviour
{
    public Transform lumbercom;

    public GameObject player,cncCamera,lumberjackcontrol,firstCamera,maincamera;
    public Transform lumberRotationCom;
    void Start () {
		
	}


    void OnTriggerEnter(Collider other)
    {
        // The tag is read from the entering object's first Collider, which may not be the one that
        // touched the trigger. There is no guard, so every new "challan" entry repeats the whole
        // switch.
        if (other.gameObject.GetComponent<Collider>().tag.Equals("challan"))
        {
            maincamera.SetActive(true);
            FindObjectOfType<EVP.VehicleCameraController>().target = lumbercom;
            FindObjectOfType<EVP.VehicleCameraController>().lumberRotationPivot = lumberRotationCom;
            FindObjectOfType<EVP.VehicleManager>().SelectVehicle(1);
            FindObjectOfType<GameplayScript>().ShowGameButtons();
            player.SetActive(false);
            cncCamera.SetActive(false);
            // GameObject.Find returns null when no active object is named "log", and reading
            // transform then throws.
            FindObjectOfType<ArrowLookAt>().target = GameObject.Find("log").transform;
            lumberjackcontrol.SetActive(true);
            firstCamera.SetActive(false);
        }
    }
}
