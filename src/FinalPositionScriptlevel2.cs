/*
 * Runs the same park-and-finish sequence for a level whose bus is set in the inspector. While a
 * "Player" collider stays in the trigger, the parking image fills for about one second. The bus is
 * then snapped to the marker's X and Z and rotation and frozen, and the cameras are swapped. After
 * 1.5 seconds, GameplayScript.ShowGameComplete runs. Exiting the trigger resets the fill and hides
 * the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalPositionScriptlevel2 : MonoBehaviour
{
    private bool isInParkingPosition = false;
    /// <summary>
    /// Once true, this stays true, so parking happens only once per scene load.
    /// </summary>
    private bool isReadyTostartParking = false;
    public Image parkingImage;
    public GameObject MainCamera;
    public GameObject ParkingCamera;
    public GameObject bus;
    // Use this for initialization
    void Start()
    {
        isInParkingPosition=false;
        isReadyTostartParking=false;
    }
    // Update is called once per frame
    void Update()
    {
        if (isInParkingPosition&&parkingImage.fillAmount < 1 && !isReadyTostartParking)
        {
            parkingImage.fillAmount += Time.deltaTime;
        }
        else if (isInParkingPosition&&!isReadyTostartParking)
        {
            ActivateParking();
        }
    }
    void ActivateParking()
    {
        parkingImage.fillAmount = 0;
        isReadyTostartParking = true;

        bus.transform.position = new Vector3(transform.position.x, bus.transform.position.y, transform.position.z);
        bus.transform.rotation = transform.rotation;
        // Making the rigidbody kinematic stops physics from moving the bus away from the spot it
        // was snapped to.
        bus.GetComponent<Rigidbody>().isKinematic = true;
        MainCamera.SetActive(false);
        ParkingCamera.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);

        // The method is named as a string. Because DoorOpenButtonClicked is public, a UI button
        // can also call it directly and skip this delay.
        Invoke("DoorOpenButtonClicked", 1.5f);

    }

    public void DoorOpenButtonClicked()
    {
        FindObjectOfType<GameplayScript>().ShowGameComplete();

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
            parkingImage.fillAmount = 0;
            parkingImage.gameObject.SetActive(false);
        }
    }
}
