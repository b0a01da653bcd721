/*
 * Stops the vehicle camera from following velocity once, when an object whose first Collider,
 * searched from itself into its children, is tagged "Active" enters. It then destroys its own
 * GameObject.
 */
using UnityEngine;

public class EnableMainCargoVehicleScript : MonoBehaviour {

    private bool isWoodAttached;
    public Transform Truckcom;
	void Start () {
        isWoodAttached = false;
		
	}

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.GetComponentInChildren<Collider>().tag.Equals("Active") && isWoodAttached == false)
        {
            AttachWood();
            print("Working");
            // Destroying this object removes the trigger, so it cannot fire again.
            Destroy(this.gameObject);
            
        }



    }

    void AttachWood()
    {
        isWoodAttached = true;
        FindObjectOfType<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = false;
    }
}
