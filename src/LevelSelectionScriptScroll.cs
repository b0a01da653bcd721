/*
 * Level buttons store the chosen level as CurrentLevel, show the loading image and open
 * environment selection. Back returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScriptScroll : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Levels the button clicked.
	/// </summary>
	/// <param name="level">Level.</param>
	public void LevelButtonClicked(int level)
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		// The button index is zero-based, so index 0 stores level 1, matching the Level1 scene
		// name built from CurrentLevel.
		PlayerPrefs.SetInt("CurrentLevel",(level+1));
		GameObject.Find("Loading").GetComponent<Image>().enabled = true;

		Application.LoadLevel("Environment Selection");
	}
	
	public void BackButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.LoadLevel("MainMenu");
	}
}
