/*
 * Works like the other objective dialogs. Start hides the gameplay buttons. The OK button points
 * the VehicleCameraController at TruckPivot, shows the gameplay buttons, sets
 * GameplayScript.isGameStarted to start the countdown and closes the dialog.
 */
using UnityEngine;
using EVP;

public class ObjectiveDialogScriptLevel3 : MonoBehaviour
{
    public GameObject ObjectiveDialog;
    public GameObject TruckPivot;
    // Use this for initialization
    void Start()
    {
        FindObjectOfType<GameplayScript>().HideGameButtons();
    }

    public  void ShowObjectiveDialog()
    {
        ObjectiveDialog.SetActive(true);
    }
    public  void HideObjectiveDialog()
    {
        ObjectiveDialog.SetActive(false);
    }
    public  void OkButtonClicked()
    {
        FindObjectOfType<VehicleCameraController>().target = TruckPivot.transform;
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        GameplayScript.isGameStarted = true;
        HideObjectiveDialog();
    }
}
