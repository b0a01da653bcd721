/*
 * Runs the main menu. Start resets the time scale, initializes Unity Ads and shows the menu
 * buttons, and a rate prompt appears on every third visit until the player rates. The play and
 * free-mode buttons store "ModeSelection" (1 or 0) before loading their scene. Escape or the quit
 * button opens the exit dialog and shows an ad first: a Unity ad if one is ready, otherwise an
 * interstitial through GoogleMobileAdsDemoScript.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenuScriptNew : MonoBehaviour
{
    public GameObject MainMenuButtons;
    public GameObject RateUsDialog;
    public GameObject ExitDialog;

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
        // Levels end with Time.timeScale at 0 or 0.01, so it has to be restored here.
        Time.timeScale = 1f;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        // The counter starts at 1 when unset. The prompt shows when the stored value is 3, 6, 9
        // and so on, which is every third visit.
        int dialogCounter = PlayerPrefs.GetInt("ShowRateDialog",1);
        // A missing key reads as 0, which means the player has not rated yet.
        int alreadyRated = PlayerPrefs.GetInt("AlreadyRated");
        if (alreadyRated == 0 && dialogCounter % 3 == 0)
        {
            ShowRateDialog();
        }
        // The counter goes up on every visit, including visits after the player has already rated.
        dialogCounter++;
        PlayerPrefs.SetInt("ShowRateDialog", dialogCounter);
    }
    public void FreeModeButtonClicked()
    {
        PlayerPrefs.SetInt("ModeSelection",0);
        // The scene name must match the build settings entry exactly, spelling included.
        Application.LoadLevel("Evnironment Selection");
    }
    public void PlayButtonClicked()
    {
        PlayerPrefs.SetInt("ModeSelection",1);
        Application.LoadLevel("LevelSelection");
    }
    // Update is called once per frame
    void Update()
    {
        // On Android, the back button is reported as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }
    }
    public void ShowRateDialog()
    {
        RateUsDialog.SetActive(true);
        MainMenuButtons.SetActive(false);
    }
    public void LikeButtonClicked()
    {
        // Setting this flag stops all future prompts. LaterButtonClicked doesn't set it, so the
        // prompt comes back three visits later.
        PlayerPrefs.SetInt("AlreadyRated",1);
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.offroad.truck.simulator");
    }
    public void LaterButtonClicked()
    {
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
    }
    public void ShowExitDialog()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        MainMenuButtons.SetActive(false);
        ExitDialog.SetActive(true);
    }
    public void YesButtonClicked()
    {
        Application.Quit();
    }
    public void NoButtonClicked()
    {
        MainMenuButtons.SetActive(true);
        ExitDialog.SetActive(false);
    }
    public void QuitButtonClicked()
    {
        ShowExitDialog();
    }
    public void MoreAppsButtonClicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
    }
}
