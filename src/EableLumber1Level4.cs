/*
 * Does the same camera and control handover as EableLumber when a "challan" collider enters, but
 * keeps the vehicle camera target, the selected vehicle and the arrow as they are.
 */
using UnityEngine;

public class EableLumber1Level4 : MonoBehaviour
{
    public Transform lumbercom;

    public GameObject player,cncCamera,lumberjackcontrol,firstCamera,maincamera;
    void Start () {
		
	}


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<Collider>().tag.Equals("challan"))
        {
            maincamera.SetActive(true);
            // Cameras and controls are switched on every entry, because no flag is kept.
            FindObjectOfType<GameplayScript>().ShowGameButtons();
            player.SetActive(false);
            cncCamera.SetActive(false);
            lumberjackcontrol.SetActive(true);
            firstCamera.SetActive(false);
        }
    }
}
