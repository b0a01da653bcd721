/*
 * Cycles four menu images one at a time. Each call hides all four, shows the one currentImg
 * selects, then advances currentImg, wrapping from 4 back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuAnimationScript : MonoBehaviour
	{
		public GameObject img1;
		public GameObject img2;
		public GameObject img3;
		public GameObject img4;

		int currentImg;
		// Use this for initialization
		void Start()
		{
			Time.timeScale = 1;
			currentImg = 1;
			// The first call runs at once (delay 0), then every 6 seconds, using scaled time,
			// which Start has just set to 1.
			InvokeRepeating("playAnimation",0,6);
		}

		void playAnimation()
		{
			HideAll();
			if(currentImg==1)
			{
				img1.SetActive(true);		
			}
			else if(currentImg==2)
			{
				img2.SetActive(true);		
			}

			else if(currentImg==3)
			{
				img3.SetActive(true);		
			}

			else if(currentImg==4)
			{
				img4.SetActive(true);		
			}
			
			currentImg++;
			if(currentImg>4)
			{
				currentImg = 1;
			}
		}

		void HideAll()
		{
			img1.SetActive(false);
			img2.SetActive(false);
			img3.SetActive(false);
			img4.SetActive(false);
		}
	}
