/*
 * Waits for a collider tagged "Player" to stay inside this trigger while a UI image fills over
 * about one second, then parks the truck on this marker and ends the level. Parking moves the
 * truck to the marker's X and Z and matches its rotation, freezes the truck's rigidbody, switches
 * to the parking camera and hides the first child. After 1.5 seconds,
 * GameplayScript.ShowGameComplete is called. Leaving the trigger early resets the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalPositionScriptLumberTransport : MonoBehaviour
{
    private bool isInParkingPosition = false;
    /// <summary>
    /// Latches true once parking runs, so Update can't call ActivateParking again while the player
    /// stays in the trigger.
    /// </summary>
    private bool isReadyTostartParking = false;
    public Image parkingImage;
    public GameObject MainCamera;
    public GameObject ParkingCamera;
    public GameObject Bus;
    public static int PassengerCount;
    private bool isPassengerIsInTheBus =false;
    // Use this for initialization
    void Start()
    {
        // The truck is found by the object name "Truck", which replaces any inspector value.
        Bus = GameObject.Find("Truck");
        PassengerCount = 0;
        isPassengerIsInTheBus = false;
        isInParkingPosition=false;
        isReadyTostartParking=false;
    }
    // Update is called once per frame
    void Update()
    {
        if (isInParkingPosition&&parkingImage.fillAmount < 1 && !isReadyTostartParking)
        {
            // From 0, the fill reaches 1 after about one second of game time, for example about 60
            // frames at 60 fps.
            parkingImage.fillAmount += Time.deltaTime;
        }
        else if (isInParkingPosition&&!isReadyTostartParking)
        {
            ActivateParking();
        }
    }

    void DriveBusAgain()
    {
        isPassengerIsInTheBus = true;
        FindObjectOfType<GameplayScript>().ShowGameComplete();
    }
    void ActivateParking()
    {
        parkingImage.fillAmount = 0;
        isReadyTostartParking = true;

        // The truck keeps its own Y, so it is not lifted or dropped to the marker's height.
        Bus.transform.position = new Vector3(transform.position.x, Bus.transform.position.y, transform.position.z);
        Bus.transform.rotation = transform.rotation;
        Bus.GetComponent<Rigidbody>().isKinematic = true;
        MainCamera.SetActive(false);
        ParkingCamera.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);

        // Invoke finds the method by name, so renaming DriveBusAgain breaks this call without any
        // compile error.
        Invoke("DriveBusAgain", 1.5f);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = false;
            // Clearing the fill means that coming back into the trigger restarts the full
            // one-second wait.
            parkingImage.fillAmount = 0;
            parkingImage.gameObject.SetActive(false);
        }
    }
}
