/*
 * Enables the jeep's VehicleController once a Player-tagged object stops colliding with this
 * object.
 */
using UnityEngine;
using EVP;

public class GetFreeVehicleJeep : MonoBehaviour
{
    public GameObject jeepVehicle;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnCollisionExit(Collision other)
    {
        // Checks the tag of the first Collider found on the other object or its children, not the
        // root's own tag.
        if (other.gameObject.GetComponentInChildren<Collider>().tag.Equals("Player"))
        {
            jeepVehicle.GetComponent<VehicleController>().enabled = true;
        }
    }
}
