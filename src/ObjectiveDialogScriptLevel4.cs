/*
 * Starts play when the objective dialog is accepted, but leaves the camera target alone. Start
 * hides the gameplay buttons. The OK button enables only PauseButton, sets
 * GameplayScript.isGameStarted and closes the dialog, and ShowGameButtons is not called.
 */
using UnityEngine;
using EVP;

public class ObjectiveDialogScriptLevel4 : MonoBehaviour
{
    public GameObject ObjectiveDialog;
    public GameObject PauseButton;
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
        PauseButton.SetActive(true);
        GameplayScript.isGameStarted = true;
        HideObjectiveDialog();

    }
}
