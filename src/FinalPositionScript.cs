/*
 * Runs the final stop for the buses. While an object tagged Player stays inside this trigger, a
 * fill image grows with elapsed time. When it is full, every bus in Buses is snapped to this spot
 * and frozen, the cameras swap to the parking view, and 1.5 seconds later the first three
 * characters start walking their splines. When the static PassengerCount equals 3, GameplayScript
 * is told, once, to show game complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalPositionScript : MonoBehaviour
{
  private bool isInParkingPosition;
  private bool isReadyTostartParking;
    public Image parkingImage;

  public GameObject MainCamera;
  public GameObject ParkingCamera;
  public GameObject[] Buses;
  
  void Start()
	{
    PassengerCount = 0;
    isPassengerIsInTheBus = false;
    isInParkingPosition = false;
    isReadyTostartParking = false;
	}


    void Update()
    {
      // fillAmount grows by deltaTime each frame, and Image holds it at 1, so about one second
      // inside fills it (roughly 60 frames at 60 fps). The next frame takes the else branch, and
      // ActivateParking sets the ready flag so it runs once.
      if (isInParkingPosition && parkingImage.fillAmount < 1 && !isReadyTostartParking) {
      parkingImage.fillAmount += Time.deltaTime;
      } else if(isInParkingPosition && !isReadyTostartParking)
      {
        ActivateParking();
      }

      if(PassengerCount == 3 && !isPassengerIsInTheBus)
      {
        DriveBusAgain();
      }
    }

  public static int PassengerCount;
  private bool isPassengerIsInTheBus;
  void DriveBusAgain()
  {
    // Setting the flag first stops Update from calling ShowGameComplete again while PassengerCount
    // stays at 3.
    isPassengerIsInTheBus = true;
    FindObjectOfType<GameplayScript>().ShowGameComplete();
  }

  void ActivateParking()
  {
    parkingImage.fillAmount = 0;
    isReadyTostartParking = true;

    foreach(GameObject bus in Buses)
    {
	    // Only x and z come from this trigger, so each bus keeps its own height.
	    bus.transform.position = new Vector3(transform.position.x, bus.transform.position.y, transform.position.z);
	  	bus.transform.rotation = transform.rotation;
	  	// A kinematic rigidbody is no longer moved by physics, so the bus stays where it was
	  	// placed.
	  	bus.GetComponent<Rigidbody>().isKinematic = true;
    }

    MainCamera.SetActive(false);
    ParkingCamera.SetActive(true);
    transform.GetChild(0).gameObject.SetActive(false);

		// Invoke finds the method by name, so renaming DoorOpenButtonClicked would silently stop
		// this delayed call.
		Invoke("DoorOpenButtonClicked", 1.5f);
	}
    public GameObject Characters;
  public void DoorOpenButtonClicked()
	{
     Characters.SetActive(true);

	  // Expects a child named Characters with at least three children, each with a splineMove and
	  // an Animator.
	  GameObject currentChar = this.transform.FindChild("Characters").gameObject;
		currentChar.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled = true;
		currentChar.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled = true;
		currentChar.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled = true;
		
	  currentChar.transform.GetChild(0).GetComponent<Animator>().SetBool("walk", true);
	  currentChar.transform.GetChild(1).GetComponent<Animator>().SetBool("walk", true);
	  currentChar.transform.GetChild(2).GetComponent<Animator>().SetBool("walk", true);
	}

	void OnTriggerEnter(Collider other) {
            if(other.GetComponent<Collider>().tag.Equals("Player"))
            {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);
            }
        }

	void OnTriggerExit(Collider other) {
            if(other.GetComponent<Collider>().tag.Equals("Player"))
            {
            isInParkingPosition = false;
                parkingImage.fillAmount = 0;
            	parkingImage.gameObject.SetActive(false);
            }
        }
}
