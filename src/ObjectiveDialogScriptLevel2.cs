/*
 * Shows the level's objective dialog and starts play once it is accepted. Start hides the gameplay
 * buttons. The OK button sets GameplayScript.isGameStarted, which starts the countdown, closes the
 * dialog, points the vehicle camera at limberCom and shows the buttons.
 */
using UnityEngine;
using EVP;

public class ObjectiveDialogScriptLevel2 : MonoBehaviour
{
    public GameObject ObjectiveDialog;
    public Transform limberCom;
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
        GameplayScript.isGameStarted = true;
        HideObjectiveDialog();
        FindObjectOfType<VehicleCameraController>().target = limberCom;
        FindObjectOfType<GameplayScript>().ShowGameButtons();

    }
}
