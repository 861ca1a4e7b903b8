/*
 * Runs the home screen. It loads settings, forwards to the game scene when a saved game must
 * resume, applies the day or night look, and wires the menu buttons to GlobalAction. Update
 * handles the back key for the About Us and exit panels and keeps the banner up only while one of
 * them is open. Start clears and saves the must-load flag, so a later return here does not forward
 * again.
 */
using UnityEngine;
using System;

public class MainPanelScript:MonoBehaviour
{
		public UISprite DayNightToggleSprite;
		public UISprite BackSprite;
		public UILabel HighScoreLabel;
		public GameObject AboutUsPanelObject;
		public GameObject ExitPanelObject;
		public GameObject MailButtonObject;
		public GameObject RestorePurchaseButton;

		void Awake ()
		{
				// Sets a process-wide Mono environment variable before the settings load, so it is
				// already in effect for everything that follows.
				System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");

				GameSetting.LoadGameSetting ();

		Debug.Log ("IsMustLoadGame = " + GameSetting.IsMustLoadGame);
				// A set flag sends the player to scene 2 to resume. GameEndPanelController's home
				// button clears the flag first so the menu stays up.
				if (GameSetting.IsMustLoadGame) {
			Application.LoadLevel(2);
				}

				InitUIStatus ();

		}

		void Start ()
		{
		if(GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen("Enter into Home Page");
		}

		GlobalAction.LoginToSocialMedia();
				GlobalAction.HideBannerAD ();
		AboutUsPanelObject.SetActive(false);
		ExitPanelObject.SetActive(false);

				// Settings are loaded again and the look reapplied, so Start works from the stored
				// values even if the static fields changed since Awake.
				GameSetting.LoadGameSetting ();

				InitUIStatus ();

				HighScoreLabel.text = GameSetting.GameHighScore.ToString ();

		Debug.Log ("Set Must Load Game to False");
		GameSetting.IsMustLoadGame = false;
		GameSetting.SaveGameSetting ();

		MailButtonObject.SetActive(true);
		RestorePurchaseButton.SetActive(false);
		}
		
		// Update is called once per frame
		void Update ()
		{
				// Back key order: close About Us if it is open; otherwise open the exit panel with
				// a banner; otherwise close it and drop the banner.
				if (Input.GetKeyDown (KeyCode.Escape)) {
					if(AboutUsPanelObject.activeSelf == true)
					{
						AboutUsPanelObject.SetActive(false);
					}
					else if (ExitPanelObject.activeSelf == false)
					{
                       GlobalAction.ShowBannerAD();
						ExitPanelObject.SetActive(true);
					}
					else
					{
                       GlobalAction.HideBannerAD();
						ExitPanelObject.SetActive(false);
					}
				}

				// Runs every frame, so any path that closes both panels, including the panels' own
				// buttons, leaves no banner shown.
				if (AboutUsPanelObject.activeSelf == false && ExitPanelObject.activeSelf == false) 
				{
					GlobalAction.HideBannerAD();
				}
		}

		private void InitUIStatus ()
		{
				// A true status pairs the NightButton sprite with the day background, and false
				// pairs DayButton with the night background.
				if(GameSetting.DayNightStatus)
				{
					DayNightToggleSprite.spriteName = "NightButton";
					DayNightToggleSprite.transform.GetComponent<UIButton>().normalSprite = "NightButton";

					BackSprite.color = GameConstant.BACKGROUND_COLOR_DAY;
				}
				else
				{
					DayNightToggleSprite.spriteName = "DayButton";
					DayNightToggleSprite.transform.GetComponent<UIButton>().normalSprite = "DayButton";

					BackSprite.color = GameConstant.BACKGROUND_COLOR_NIGHT;
				}
		}
		
		public void ShareButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.TextSharingWithMedia ();
		}
	
		public void AboutUsButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.ShowBannerAD ();
		if(GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen("Taken About us");
		}
				AboutUsPanelObject.SetActive (true);
		}
	
		public void DayNightToggleButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();

				// Flips the mode, repaints at once, then saves so the choice survives a restart.
				GameSetting.DayNightStatus = !GameSetting.DayNightStatus;
				InitUIStatus ();
				GameSetting.SaveGameSetting ();
		}
	
		public void PlayButton ()
		{
 		if(GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen("Start New Game");
		}

				SoundController.Instance.PlayButtonClickSound ();
        Application.LoadLevel (2);
		}
		
		public void ArchivementButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.ShowArchivement ();
		}
	
		public void NoADButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
        GlobalAction.RemoveAD();
		}
		
		public void RestoreButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.RestorePurchase ();
		}
		
		public void MailButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.OpenSubjectMail ();
		}

		public void LeaderboardButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.ShowLeaderboard ();
		}

		public void RateButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.RateGame ();
		}
}
