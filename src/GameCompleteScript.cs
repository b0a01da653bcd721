/*
 * Handles the game-complete buttons: Next raises the stored CurrentLevel and loads its scene or
 * the main menu. Home loads the main menu.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour
{
	void Start()
	{
	}

	public void NextButtonClicked()
		{
			Time.timeScale = 1;
			int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel",1);
			CurrentLevel++;
			PlayerPrefs.SetInt("CurrentLevel",CurrentLevel);
			// For example, a stored 3 loads Level4, while a stored 10 becomes 11 and loads
			// MainMenu.
			if(CurrentLevel<=10)
			{
				Application.LoadLevel("Level"+CurrentLevel);
			}
			else
			{
				Application.LoadLevel("MainMenu");
			}
			
		}
		
		public void HomeButtonClicked()
		{
			Time.timeScale = 1;
			Application.LoadLevel("MainMenu");
		}	
}
