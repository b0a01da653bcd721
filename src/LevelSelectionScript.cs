using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
	public GameObject [] locks;
	// Use this for initialization
	void Start()
	{
		Time.timeScale = 1;
		int totalLevels = PlayerPrefs.GetInt("totalLevels",1);
		// Assumes at least 15 entries in locks; all are locked first, then the first totalLevels
		// are unlocked.
		for(int i=0;i<15;i++)
		{
			locks[i].SetActive(true);
		}
		// totalLevels defaults to 1, so the first level is always open; finishing level 15 stores
		// 16, and no lock stands past the 15th.
		for(int i=0;i<totalLevels && i<15;i++)
		{
			locks[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Levels the button clicked.
	/// </summary>
	/// <param name="level">Level.</param>
	public void LevelButtonClicked(int level)
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		// Buttons pass a zero-based index while saved levels are one-based, so index 0 stores
		// level 1.
		PlayerPrefs.SetInt("CurrentLevel",(level+1));
		GameObject.Find("Loading").GetComponent<Image>().enabled = true;

		Application.LoadLevel("BusSelection");
	}
	
	public void BackButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		if (UnityEngine.Advertisements.Advertisement.IsReady()) {
			UnityEngine.Advertisements.Advertisement.Show();
		}
		Application.LoadLevel("MainMenu");
	}
}
