/*
 * Manages level state and the timer. Awake spawns the "Wood_transport" prefab from Resources.
 * Start hides the control buttons and loads LevelTime. Once another script sets the static
 * isGameStarted, Update counts down and shows minutes and seconds. When the time runs out,
 * ShowGameOver is called. Other scripts call ShowGameComplete, which unlocks the next level, adds
 * cash based on the scene name and requests an interstitial. Both end states set isGameComplete,
 * hide the buttons and lower Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameplayScript : MonoBehaviour
{
    /// <summary>
    /// ShowGameButtons reads indices 0, 1 and 2, so the array needs at least three entries in that
    /// order.
    /// </summary>
    public GameObject[] GameButtons;
    /// <summary>
    /// Static values are kept across scene loads, so Start resets these flags for each level.
    /// </summary>
    public static bool isGameStarted = false;
    public static bool isGameComplete = false;
    public Text TimeText;
    public float LevelTime;
    private float currentTime;
    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;
    public static bool isThirdPerson;
    public GameObject LumberControls;

    public GameObject[] Trucks;
    private int currentTruck = 0;
    void Awake()
    {
        // Awake runs before any Start in the scene, so the spawned object already exists when the
        // other scripts start.
        Instantiate(Resources.Load("Wood_transport", typeof(GameObject)));
    }

    void Start()
    {
        PlayerPrefs.SetFloat("JoyStickValX", 0);
        PlayerPrefs.SetFloat("JoyStickValY", 0);
        isGameStarted = false;
        isGameComplete = false;
        HideGameButtons();
        currentTime = LevelTime;
    }
    public void HideGameButtons()
    {
        foreach (GameObject Button in GameButtons)
        {
            Button.SetActive(false);
        }

    }
    public void ShowGameButtons()
    {
        foreach (GameObject Button in GameButtons)
        {
            Button.SetActive(true);
        }
        // If "Controls" is unset, the value is 1. Type 1 hides button 2, type 2 hides buttons 0
        // and 1, and type 3 hides all three. Any other value leaves every button visible.
        int controlType = PlayerPrefs.GetInt("Controls", 1);
        if (controlType == 1)
        {
            GameButtons[2].SetActive(false);
          
        }
        else if (controlType == 2)
        {
            GameButtons[1].SetActive(false);
            GameButtons[0].SetActive(false);
            
        }
        else if (controlType == 3)
        {
            GameButtons[1].SetActive(false);
            GameButtons[0].SetActive(false);
            GameButtons[2].SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isGameStarted )
        {
            // The countdown stops while PauseMenuScript.isGamePaused is true.
            if (currentTime > 0&&!PauseMenuScript.isGamePaused)
            {
                currentTime -= Time.deltaTime;
                TimeText.text = ToMinuteSeconds(currentTime);
            }
            else if(!isGameComplete&&currentTime<=0&&!PauseMenuScript.isGamePaused)
            {
                ShowGameOver();
            }
        }
	
    }

    public void ShowGameOver()
    {
        GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Play();
        isGameComplete = true;
        HideGameButtons();
        GameFailDialog.SetActive(true);
        // Time is slowed to one percent of normal speed instead of being stopped.
        Time.timeScale = 0.01f;
        print("GameOver");
    }

    public void ShowGameComplete()
    {
        GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
        int totalUnlocked = PlayerPrefs.GetInt("totalLevels",1);
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        // The level count only rises when the highest unlocked level is finished. For example,
        // with totalLevels 3, finishing level 3 makes it 4, but replaying level 2 leaves it at 3.
        if (currentLevel == totalUnlocked)
        {
            totalUnlocked++;
            PlayerPrefs.SetInt("totalLevels", totalUnlocked);
        }
        isGameComplete = true;
        HideGameButtons();
        GameCompleteDialog.SetActive(true);
        // With a time scale of 0, Time.deltaTime is 0, so the countdown in Update stops.
        Time.timeScale = 0;
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        // The reward is 1000 times the level number for scenes "Level1" to "Level15". Any other
        // scene name gives no cash.
        if (Application.loadedLevelName == "Level1")
        {
            AddCash(1000);
        }
        else if (Application.loadedLevelName == "Level2")
        {
            AddCash(2000);
        }
        else if (Application.loadedLevelName == "Level3")
        {
            AddCash(3000);
        }
        else if (Application.loadedLevelName == "Level4")
        {
            AddCash(4000);
        }
        else if (Application.loadedLevelName == "Level5")
        {
            AddCash(5000);
        }
        else if (Application.loadedLevelName == "Level6")
        {
            AddCash(6000);
        }
        else if (Application.loadedLevelName == "Level7")
        {
            AddCash(7000);
        }
        else if (Application.loadedLevelName == "Level8")
        {
            AddCash(8000);
        }
        else if (Application.loadedLevelName == "Level9")
        {
            AddCash(9000);
        }
        else if (Application.loadedLevelName == "Level10")
        {
            AddCash(10000);
        }
        else if (Application.loadedLevelName == "Level11")
        {
            AddCash(11000);
        }
        else if (Application.loadedLevelName == "Level12")
        {
            AddCash(12000);
        }
        else if (Application.loadedLevelName == "Level13")
        {
            AddCash(13000);
        }
        else if (Application.loadedLevelName == "Level14")
        {
            AddCash(14000);
        }
        else if (Application.loadedLevelName == "Level15")
        {
            AddCash(15000);
        }


    }
    void AddCash(int cashWin)
    {
        // If "UserCash" has never been saved, this reads 0, so the first reward starts from zero.
        int cash = PlayerPrefs.GetInt("UserCash");
        cash = cash + cashWin;
        PlayerPrefs.SetInt("UserCash", cash);
    }

    string ToMinuteSeconds(float time)
    {
        // The cast happens before the division and cuts off the fraction. For example, 125.7
        // becomes 125, which gives 2 minutes and 5 seconds and displays as "2 : 05".
        int minutes = (int)time / 60;
        int seconds = (int)time % 60;
        if (seconds < 10)
        {
            return minutes + " : 0" + seconds;
        }
        else
        {
            return minutes + " : " +seconds;
        }

    }

}
