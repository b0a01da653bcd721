using UnityEngine;

/// <summary>
/// The pause button opens the pause menu and stops the level clock; resume closes it and the clock
/// runs on.
/// </summary>
public class PauseMenuScript : MonoBehaviour
{
    public static bool isGamePaused = false;
    public GameObject PauseMenu;

    public void PauseButtonClicked()
    {
        PauseMenu.SetActive(true);
        isGamePaused = true;
    }

    public void ResumeButtonClicked()
    {
        PauseMenu.SetActive(false);
        isGamePaused = false;
    }
}
