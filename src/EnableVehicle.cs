/*
 * Hands control to the truck when an "Active"-tagged object stays inside this trigger. Start finds
 * "Truck" and "CoM" by name, freezes the truck's Rigidbody and shows the lumber UI. EnableVehicles
 * swaps the cameras and UI, freezes the crane, unfreezes the truck and points input at the
 * selected vehicle. It then deactivates this trigger's GameObject.
 */
using UnityEngine;
using EVP;

public class EnableVehicle : MonoBehaviour
{
    private bool isEntered;
    public GameObject vehiclePivot;
    public GameObject jeepVehicle;
    public VehicleController vehiclepiv;
    public GameObject Crane, cncCameraController, mainCamera, firstcamera,Lumbercontrols,camerabtn,MapCamera;
    private Rigidbody jeepRB;


    void Start()
    {
        MapCamera.SetActive(false);
        camerabtn.SetActive(true);
        Lumbercontrols.SetActive(true);
        jeepVehicle = GameObject.Find("Truck");
        vehiclePivot = GameObject.Find("CoM");

        // If no active object is named "Truck", Find returns null and this call throws.
        jeepRB = jeepVehicle.GetComponent<Rigidbody>();
        jeepRB.isKinematic = true;
        isEntered = false;

        firstcamera.SetActive(false);

    }

    /// <summary>
    /// OnTriggerStay runs on every physics step while the overlap lasts. isEntered limits
    /// EnableVehicles to one call until an exit resets it.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.GetComponentInChildren<Collider>().tag.Equals("Active") && isEntered == false)
        {
            EnableVehicles();

        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.GetComponentInChildren<Collider>().tag.Equals("Active") && isEntered == true)
        {
            isEntered = false;
        }

    }
    public void EnableVehicles()
    {
        mainCamera.SetActive(false);
        firstcamera.SetActive(true);
        Crane.GetComponent<Rigidbody>().isKinematic = true;

        jeepRB.isKinematic = false;
        camerabtn.SetActive(false);
        Lumbercontrols.SetActive(false);
        MapCamera.SetActive(true);

        // Input follows MyVehicleManagerScript.SelectedVehicle as it is at this moment, not
        // jeepVehicle.
        FindObjectOfType<VehicleStandardInput>().target = MyVehicleManagerScript.SelectedVehicle.GetComponent<VehicleController>();

        isEntered = true;
        print("kam ho gya ");
        GameplayScript.isThirdPerson = false;

        FindObjectOfType<GameplayScript>().ShowGameButtons();

        this.gameObject.SetActive(false);
    }
}
