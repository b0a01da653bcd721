using UnityEngine;

/// <summary>
/// On each passenger under a stop's "Characters". Reaching the bus counts the passenger in the
/// PassengerCount of the stop above it, and the passenger leaves the scene.
/// </summary>
public class PassengerScript : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            if (GetComponentInParent<ParkingPositionScript>() != null)
            {
                ParkingPositionScript.PassengerCount++;
            }
            else if (GetComponentInParent<FinalPositionScript>() != null)
            {
                FinalPositionScript.PassengerCount++;
            }
            gameObject.SetActive(false);
        }
    }
}
