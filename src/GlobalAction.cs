/*
 * Gathers the app's static actions for sign-in, leaderboard and achievements, ads, in-app
 * purchase, rating, outside links and sharing. The link, sharing, rating and online-list actions
 * first log an analytics screen when an analytics instance exists. Ad state flows through
 * GameSetting.NoADEnabled: purchase callbacks set and save it, and the ad-showing calls check it.
 * The static constructor wires the score and purchase callbacks, so they only fire once some
 * member of this class has been used.
 */
using UnityEngine;

public class GlobalAction
{
		public static void LoginToSocialMedia ()
		{
				// Login is only requested when the user is not already signed in.
				if (!GoogleGPGS.Instance ().IsUserLoggedIn ()) {
						GoogleGPGS.Instance ().Login ();
				}
		}
		
		public static void ShowLeaderboard ()
		{
				if(GoogleAnalytics.instance != null)
				{
			GoogleAnalytics.instance.LogScreen("Taken Leaderboard");
				}
				// Submits the stored high score instead of opening the list directly. The list is
				// shown from OnScoreSubmitted once the submission reports back.
				GoogleGPGS.Instance ().SubmitScore (GameConstant.HIGH_SCORE_LEADERBOARD_ID, GameSetting.GameHighScore);
		}

		public static void ShowArchivement ()
		{
				if(GoogleAnalytics.instance != null)
				{
			GoogleAnalytics.instance.LogScreen("Taken Achievements");
				}
				GoogleGPGS.Instance ().ShowAchievements ();
		}
		
		public static void RemoveAD ()
		{
				GoogleIAB.Instance ().Purchase (GameConstant.IAP_ITEM_ID_NOAD);
		}

		public static void RateGame ()
		{
				Debug.Log ("Rate Game");
		if(GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen("Rate Game");
		}
				Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE");
		}
		
		public static void RestorePurchase ()
		{
		}
		
		public static void OpenOurFacebookPage ()
		{
		if(GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen ("Open Facebook Page");
		}
				Application.OpenURL ("https://social.example/pages/puzzle-game-page");
		}
		
		public static void OpenOurTwitterPage ()
		{
		if(GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen("Open Twitter Page");
		}
			
				Application.OpenURL ("https://microblog.example/puzzlegamepage");
		}
		
		public static void OpenSubjectMail ()
		{
		if(GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen("Send Subject Mail");
		}
				Application.OpenURL ("mailto:feedback@mail.example?subject= Feedback About Block Puzzle Pop");
		} 

		private static string MyEscapeUrl (string URL)
		{
				return WWW.EscapeURL (URL).Replace ("+", "%20");
		}

		public static void TextSharingWithScore ()
		{
		if(GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen("Sharing Text With Score - " + GameSetting.GameHighScore.ToString());
		}
				// Builds an Android send intent: intentObject reads the static ACTION_SEND and
				// EXTRA_TEXT names from the Intent class, while intent is the instance being
				// filled in. This only works when running on Android.
				AndroidJavaClass intentObject = new AndroidJavaClass ("android.content.Intent");
				AndroidJavaObject intent = new AndroidJavaObject ("android.content.Intent");

				// The Intent setters return the intent itself, hence Call with an
				// AndroidJavaObject result; the returned values are discarded.
				intent.Call<AndroidJavaObject> ("setAction", intentObject.GetStatic<string> ("ACTION_SEND"));
				intent.Call<AndroidJavaObject> ("setType", "text/plain");

				// With a high score of 1200, the text begins "1200 is my Highest score".
				string message = string.Format ("{0} is my Highest score in \"Block puzzle Pop\" ,Can you beat my score.   https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE",GameSetting.GameHighScore);
				intent.Call<AndroidJavaObject> ("putExtra", intentObject.GetStatic<string> ("EXTRA_TEXT"), message);
	
				AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		
				// The intent is started from Unity's current activity, and the system then picks
				// the receiving app.
				currentActivity.Call ("startActivity", intent);
		}

		/// <summary>
		/// Uses the same intent steps as TextSharingWithScore, but with a fixed message and no
		/// score.
		/// </summary>
		public static void TextSharingWithMedia ()
		{
		if(GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen("Sharing Common Text");
		}
				AndroidJavaClass intentObject = new AndroidJavaClass ("android.content.Intent");
				AndroidJavaObject intent = new AndroidJavaObject ("android.content.Intent");
		
				intent.Call<AndroidJavaObject> ("setAction", intentObject.GetStatic<string> ("ACTION_SEND"));
				intent.Call<AndroidJavaObject> ("setType", "text/plain");
				intent.Call<AndroidJavaObject> ("putExtra", intentObject.GetStatic<string> ("EXTRA_TEXT"), "Check this Cool and Additive \"Block Puzzle Game\".   https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE");

				AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");

				currentActivity.Call ("startActivity", intent);
		}

		public static void ShowBannerAD ()
		{
				// Banners are skipped once the no-ad flag is set, while HideBannerAD below
				// destroys the banner whatever the flag.
				if (!GameSetting.NoADEnabled) {
						AdmobAd.Instance ().LoadBannerAd (AdmobAd.BannerAdType.Universal_Banner_320x50, AdmobAd.AdLayout.Top_Centered);
				}
		}
	
		public static void HideBannerAD ()
		{
				AdmobAd.Instance ().DestroyBannerAd ();
		}
	
		public static void ShowInterstitialAD ()
		{
				if (!GameSetting.NoADEnabled) {
						AdmobAd.Instance ().LoadInterstitialAd ();
				}
		}

		public static void UnlockArchivement ()
		{
				// These are separate ifs, not else-if, so every threshold at or below the high
				// score is requested on each call. A high score of 2300 requests the seven from
				// 100 to 2250.
				if (GameSetting.GameHighScore >= 100) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_100);
				}

				if (GameSetting.GameHighScore >= 500) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_500);
				}

				if (GameSetting.GameHighScore >= 750) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_750);
				}

				if (GameSetting.GameHighScore >= 1000) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_1000);
				}

				if (GameSetting.GameHighScore >= 1500) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_1500);
				}

				if (GameSetting.GameHighScore >= 2000) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_2000);
				}

				if (GameSetting.GameHighScore >= 2250) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_2250);
				}

				if (GameSetting.GameHighScore >= 3000) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_3000);
				}

				if (GameSetting.GameHighScore >= 4000) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_4000);
				}

				if (GameSetting.GameHighScore >= 5000) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_5000);
				}

				if (GameSetting.GameHighScore >= 10000) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_10000);
				}

				if (GameSetting.GameHighScore >= 15000) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_15000);
				}

				if (GameSetting.GameHighScore >= 25000) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_25000);
				}

				if (GameSetting.GameHighScore >= 50000) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_50000);
				}

				if (GameSetting.GameHighScore >= 150000) {
						GoogleGPGS.Instance ().UnlockAchievement (GameConstant.ARCHIVEMENT_ID_POINTS_150000);
				}
		}

		static GlobalAction ()
		{
				// Runs once, before the first use of any static member here, so each handler is
				// attached exactly once.
				GoogleGPGSAgent.OnScoreSubmitted += OnScoreSubmitted;
				GoogleIABAgent.OnPurchaseCompleted += OnPurchaseCompleted;
				GoogleIABAgent.OnOwnedItemReported += OnOwnedItemReported;
		}
	
		/// <summary>
		/// Only the no-ad item is handled: the banner is removed, and the flag is saved so
		/// LoadGameSetting restores it on the next launch.
		/// </summary>
		private static void OnPurchaseCompleted (GoogleIABReceipt receipt)
		{
				if (receipt.sku == GameConstant.IAP_ITEM_ID_NOAD) {
			if(GoogleAnalytics.instance != null)
			{
				GoogleAnalytics.instance.LogScreen("NOAD Item is Purchased");
			}
						GlobalAction.HideBannerAD ();
						GameSetting.NoADEnabled = true;
						GameSetting.SaveGameSetting ();
				}
		}
	
		/// <summary>
		/// Mirrors OnPurchaseCompleted for an owned-item report, so either path leaves ads off and
		/// the flag saved.
		/// </summary>
		private static void OnOwnedItemReported (string sku)
		{
				if (sku == GameConstant.IAP_ITEM_ID_NOAD) {
			if(GoogleAnalytics.instance != null)
			{
				GoogleAnalytics.instance.LogScreen("NOAD Item is Owned");
			}
						GlobalAction.HideBannerAD ();
						GameSetting.NoADEnabled = true;
						GameSetting.SaveGameSetting ();
				}
		}

		/// <summary>
		/// Ignores which leaderboard was reported and always opens the high-score one.
		/// </summary>
		private static void OnScoreSubmitted (string leaderboardId)
		{
				Debug.Log ("OnScoreSubmitted() Fired. leaderboardId: " + leaderboardId);
				GoogleGPGS.Instance ().ShowLeaderboard (GameConstant.HIGH_SCORE_LEADERBOARD_ID);
		}
}
