/*
 * Switches player control between two vehicles by VehicleManager index. It points
 * VehicleCameraController's target and lumberRotationPivot at the chosen vehicle and shows only
 * the button for switching back.
 */
using UnityEngine;

using EVP;


public class Level2HandlerScript : MonoBehaviour
{

    private bool lumbercontroller;
    private bool jeepcontroller;

    public GameObject jeepvehicle, jeepCom,lumberJack,lumberCom,lumberbtn,jeepbtn,jeepRotationCom,lumberRotationCom,lumberController;

    void Start()
    {
        lumbercontroller = true;
        jeepcontroller = false;

        // Play starts on the lumber vehicle, so only the jeep button is left visible.
        lumberbtn.SetActive(false);
    }

    public void setlumberCom()
    {
        // setlumberCom selects index 0 and setJeepCom selects index 1.
        FindObjectOfType<VehicleManager>().SelectVehicle(0);
        FindObjectOfType<VehicleCameraController>().target = lumberCom.transform;
        
        jeepbtn.SetActive(true);
        lumberbtn.SetActive(false);
        
        FindObjectOfType<VehicleCameraController>().lumberRotationPivot = lumberRotationCom.transform;
        lumberController.SetActive(true);
    }

    public void setJeepCom()
    {
        FindObjectOfType<VehicleManager>().SelectVehicle(1);
        FindObjectOfType<VehicleCameraController>().target = jeepCom.transform;
        
        lumberbtn.SetActive(true);
        jeepbtn.SetActive(false);

        // The jeep's pivot also goes into the lumberRotationPivot field, and lumberController is
        // hidden while the jeep is driven.
        FindObjectOfType<VehicleCameraController>().lumberRotationPivot = jeepRotationCom.transform;
        lumberController.SetActive(false);
    }
}
