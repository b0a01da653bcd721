/*
 * Hides the gameplay buttons while the objective dialog is up. OK shows them again, sets the
 * shared isGameStarted flag and closes the dialog.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour
{
	public GameObject ObjectiveDialog;

	void Start()
	{
		FindObjectOfType<GameplayScript>().HideGameButtons();
	}

	public void ShowObjectiveDialog()
	{
		ObjectiveDialog.SetActive(true);
	}

	public void HideObjectiveDialog()
	{
		ObjectiveDialog.SetActive(false);
	}

	public void OkButtonClicked()
	{
		FindObjectOfType<GameplayScript>().ShowGameButtons();
		GameplayScript.isGameStarted = true;
		HideObjectiveDialog();
	}

	public Transform characterPivot;
	public GameObject joyStick;
	public GameObject PauseButton;
}
