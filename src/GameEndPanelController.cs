/*
 * Drives the game-over panel. SetGameEnd fills in the result and awards achievements, and the
 * buttons leave the scene, restart it, or open sharing and the online lists.
 */
using UnityEngine;

public class GameEndPanelController:MonoBehaviour
{
		public UILabel GameScoreLabel;
		public UISprite EndMarkSprite;

		// Use this for initialization
		void Start ()
		{
		}

		public void SetGameEnd (bool isHighScore)
		{
				SoundController.Instance.PlayWinningSound ();
				GlobalAction.ShowInterstitialAD ();
				if (isHighScore) {
						EndMarkSprite.spriteName = "HighScoreMark";
				} else {
			EndMarkSprite.spriteName = "OutofmoveMark";
				}

				// UnlockArchivement below reads GameSetting.GameHighScore, not this score, so the
				// high score must already be updated for this game's result to count.
				GameScoreLabel.text = GamePlayController.Instance.CurrentScore.ToString ();

		GlobalAction.UnlockArchivement ();
		}
		
		// Update is called once per frame
		void Update ()
		{
		}

		public void ArchivementButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.ShowArchivement ();
		}
	
		public void HomeButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				// Clearing and saving this flag keeps the main menu's Awake from sending the
				// player straight back to scene 2.
				GameSetting.IsMustLoadGame = false;
				GameSetting.SaveGameSetting ();
                Application.LoadLevel (1);
		}
		
		public void ShareButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.TextSharingWithScore ();
		}

		public void RestartButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
        Application.LoadLevel (Application.loadedLevel);
		}

		public void LeaderboardButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.ShowLeaderboard ();
		}
}
