/*
 * Handles the fail screen: Restart reloads the current scene, and Home shows an ad if one is
 * ready, then opens the main menu.
 */
using UnityEngine;

public class GameFailScript : MonoBehaviour
{
	void Start()
	{
		
	}
		
		public void RestartButtonClicked()
		{
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
		}
		
		public void HomeButtonClicked()
		{
			if (UnityEngine.Advertisements.Advertisement.IsReady()) {
				UnityEngine.Advertisements.Advertisement.Show();
			}
			Time.timeScale = 1;
			Application.LoadLevel("MainMenu");
		}	
}
