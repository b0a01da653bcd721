/*
 * Runs a parking spot for one bus. While a Player-tagged object stays in this trigger, a fill
 * image grows with elapsed time; when full, the bus is snapped here, frozen, and the gameplay
 * buttons hidden. ExitDriver then hands the camera and control to the player object. When the
 * static PassengerCount equals 3, the bus is unfrozen, FinalPosition is enabled and this object
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;


public class ParkingPositionScript : MonoBehaviour
{
  /// <summary>
  /// This count is static, so it is shared by every instance and is separate from
  /// FinalPositionScript.PassengerCount. Start zeroes it, and Update acts only when it equals
  /// exactly 3.
  /// </summary>
  public static int PassengerCount;
  private bool isPassengerIsInTheBus;


  private bool isInParkingPosition;
  /// <summary>
  /// Once this is true it is never cleared, so this spot parks the bus only once.
  /// </summary>
  private bool isReadyTostartParking;
  public Image parkingImage;

  public GameObject MainCamera;
  public GameObject ParkingCamera;
  public GameObject Bus;

  public GameObject FinalPosition;
  public GameObject exitButton;

  public GameObject OpenGateButton;

  public GameObject personCom;
  public GameObject cncCamera;
  public GameObject player;

  public GameObject cube;

  public GameObject lumberVehicle;

  public GameObject jeeparrow;

  public GameObject buscollider;

  public GameObject  lumberjack;

  public GameObject firstcamera;
  public GameObject mainCamera;
  
  void Start()
	{
    PassengerCount = 0;
    isPassengerIsInTheBus = false;
    isInParkingPosition = false;
    isReadyTostartParking = false;
	}

  /// <summary>
  /// This undoes ActivateParking's freeze so physics drives the bus again. Destroy takes effect at
  /// the end of the frame, which ends this script's Update checks.
  /// </summary>
  void DriveBusAgain()
  {
    isPassengerIsInTheBus = true;
    MainCamera.SetActive(true);
    ParkingCamera.SetActive(false);
		Bus.GetComponent<Rigidbody>().isKinematic = false;


    FinalPosition.SetActive(true);

    Destroy(this.gameObject);
  }

	void ActivateParking()
	{
    exitButton.SetActive(true);
    parkingImage.fillAmount = 0;
    isReadyTostartParking = true;

		// Only x and z come from this trigger, so the bus keeps its own height.
		Bus.transform.position = new Vector3(transform.position.x, Bus.transform.position.y, transform.position.z);
		Bus.transform.rotation = transform.rotation;

		Bus.GetComponent<Rigidbody>().isKinematic = true;
    // This turns off the first collider found on the bus or its children, searching the bus itself
    // first.
    Bus.GetComponentInChildren<Collider>().enabled=false;
    PlayerPrefs.SetFloat("JoyStickValX",0);
    PlayerPrefs.SetFloat("JoyStickValY",0);
    FindObjectOfType<GameplayScript>().HideGameButtons();
    // Hiding the first child stops it showing once parking has started.
    transform.GetChild(0).gameObject.SetActive(false);
	}


	public void ExitDriver()
	{
    player.SetActive(true);
    // The player is placed at the cube's position, and the vehicle camera then follows personCom
    // instead of the bus.
    player.transform.position = cube.transform.position;
    FindObjectOfType<EVP.VehicleCameraController>().target = personCom.transform;
    lumberVehicle.SetActive(true);

    cncCamera.SetActive(true);
    exitButton.SetActive(false);
    // Only the first collider under buscollider is made solid again.
    buscollider.GetComponentInChildren<Collider>().isTrigger=false;
    lumberjack.SetActive(true);
    mainCamera.SetActive(false);
    firstcamera.SetActive(true);
	}

  public void DoorOpenButtonClicked()
	{
	  GameObject currentChar = this.transform.FindChild("Characters").gameObject;
		currentChar.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled = true;
		currentChar.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled = true;
		currentChar.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled = true;
		
	  currentChar.transform.GetChild(0).GetComponent<Animator>().SetBool("walk", true);
	  currentChar.transform.GetChild(1).GetComponent<Animator>().SetBool("walk", true);
	  currentChar.transform.GetChild(2).GetComponent<Animator>().SetBool("walk", true);

    // The gate button is hidden so the characters are not started twice.
    OpenGateButton.SetActive(false);
	}

	void OnTriggerEnter(Collider other) {
            if(other.GetComponent<Collider>().tag.Equals("Player"))
            {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);
            jeeparrow.SetActive(false);
            }
        }

	void OnTriggerExit(Collider other) {
            if(other.GetComponent<Collider>().tag.Equals("Player"))
            {
            isInParkingPosition = false;
                // Leaving resets the fill, so partial progress is lost and the full time must be
                // spent inside again.
                parkingImage.fillAmount = 0;
            	parkingImage.gameObject.SetActive(false);
            	jeeparrow.SetActive(true);
            }
        }

    void Update()
    {
      // fillAmount grows by deltaTime and Image holds it at 1, so about a second inside (roughly
      // 30 frames at 30 fps) fills it. The next frame then runs ActivateParking once.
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

}
