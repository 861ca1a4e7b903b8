/*
 * Mirrors eight player preferences in static fields. LoadGameSetting copies them from PlayerPrefs
 * into the fields, and SaveGameSetting writes every field back and flushes. Callers change a field
 * and then save. Because saving writes all eight, it should only follow a load; otherwise stored
 * values are overwritten with false and 0.
 */
using UnityEngine;

public class GameSetting
{
		/// <summary>
		/// Key names are the storage identity, so renaming one drops the value already saved under
		/// it.
		/// </summary>
		private static string SOUND_ONOFF_KEY = "SOUND_ONOFF_KEY";
		private static string MUSIC_ONOFF_KEY = "MUSIC_ONOFF_KEY";
		private static string DAYNIGHT_KEY = "DAYNIGHT_KEY";
		private static string HIGHSCORE_KEY = "HIGHSCORE_KEY";
		private static string NOAD_KEY = "NOAD_KEY";
		private static string TUTORIAL_SHOW_KEY = "TUTORIAL_SHOW_KEY";
		private static string RAITING_CANCEL_KEY = "RAITING_CANCEL_KEY";
		private static string MUST_LOADGAME_KEY = "MUST_LOADGAME_KEY";
	
		public static bool SoundOnStatus;
		public static bool MusicOnStatus;
		public static bool DayNightStatus;
		public static int GameHighScore;
		public static bool NoADEnabled;
		public static bool IsTutrialShown;
		public static int RaitingCancelCount;
		public static bool IsMustLoadGame;
	
		public static void LoadGameSetting ()
		{
				// Sound, music and day-night default to on when never saved. Any nonzero stored
				// value reads as true, so 2 counts the same as 1.
				int SoundStatus = PlayerPrefs.GetInt (SOUND_ONOFF_KEY, 1);
				if (SoundStatus == 0) {
						SoundOnStatus = false;
				} else {
						SoundOnStatus = true;
				}
		
				int MusicStatus = PlayerPrefs.GetInt (MUSIC_ONOFF_KEY, 1);
				if (MusicStatus == 0) {
						MusicOnStatus = false;
				} else {
						MusicOnStatus = true;
				}

				int DayNightCode = PlayerPrefs.GetInt (DAYNIGHT_KEY, 1);
				if (DayNightCode == 0) {
						DayNightStatus = false;
				} else {
						DayNightStatus = true;
				}

				// The no-ad, must-load and tutorial flags default to off.
				int NoAdCode = PlayerPrefs.GetInt (NOAD_KEY, 0);
				if (NoAdCode == 0) {
						NoADEnabled = false;
				} else {
						NoADEnabled = true;
				}

				int MustLoadCode = PlayerPrefs.GetInt (MUST_LOADGAME_KEY, 0);
				if (MustLoadCode == 0) {
						IsMustLoadGame = false;
				} else {
						IsMustLoadGame = true;
				}

				int TutorialCode = PlayerPrefs.GetInt (TUTORIAL_SHOW_KEY, 0);
				if (TutorialCode == 0) {
						IsTutrialShown = false;
				} else {
						IsTutrialShown = true;
				}
        
				// Integers are stored as they are, and a missing key gives 0.
				GameHighScore = PlayerPrefs.GetInt (HIGHSCORE_KEY, 0);

				RaitingCancelCount = PlayerPrefs.GetInt (RAITING_CANCEL_KEY, 0);
		}
	
		public static void SaveGameSetting ()
		{
				if (SoundOnStatus) {
						PlayerPrefs.SetInt (SOUND_ONOFF_KEY, 1);
				} else {
						PlayerPrefs.SetInt (SOUND_ONOFF_KEY, 0);
				}

				if (MusicOnStatus) {
						PlayerPrefs.SetInt (MUSIC_ONOFF_KEY, 1);
				} else {
						PlayerPrefs.SetInt (MUSIC_ONOFF_KEY, 0);
				}

				if (DayNightStatus) {
						PlayerPrefs.SetInt (DAYNIGHT_KEY, 1);
				} else {
						PlayerPrefs.SetInt (DAYNIGHT_KEY, 0);
				}

				if (NoADEnabled) {
						PlayerPrefs.SetInt (NOAD_KEY, 1);
				} else {
						PlayerPrefs.SetInt (NOAD_KEY, 0);
				}

				if (IsTutrialShown) {
						PlayerPrefs.SetInt (TUTORIAL_SHOW_KEY, 1);
				} else {
						PlayerPrefs.SetInt (TUTORIAL_SHOW_KEY, 0);
				}

				if (IsMustLoadGame) {
						PlayerPrefs.SetInt (MUST_LOADGAME_KEY, 1);
				} else {
						PlayerPrefs.SetInt (MUST_LOADGAME_KEY, 0);
				}

				PlayerPrefs.SetInt (HIGHSCORE_KEY, GameHighScore);

				PlayerPrefs.SetInt (RAITING_CANCEL_KEY, RaitingCancelCount);
		
				// Writes the modified preferences to storage now instead of relying on a clean
				// exit.
				PlayerPrefs.Save ();
		}
}
