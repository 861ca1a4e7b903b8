// Stand-in for the Play Games plug-in (sign-in service, not rebuilt): signs in locally, keeps the
// best submitted score per board and the unlocked achievement ids, and prints what it shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleGPGS
{
	internal static GoogleGPGS instance;
	bool loggedIn;
	readonly Dictionary<string, long> scores = new Dictionary<string, long> ();
	public readonly List<string> UnlockedAchievements = new List<string> ();

	public static GoogleGPGS Instance ()
	{
		if (instance == null)
			instance = new GoogleGPGS ();
		return instance;
	}

	public bool IsUserLoggedIn ()
	{
		return loggedIn;
	}

	public void Login ()
	{
		loggedIn = true;
		Host.Print ("[games] signed in");
	}

	public void SubmitScore (string leaderboardId, long score)
	{
		if (!scores.ContainsKey (leaderboardId) || scores [leaderboardId] < score)
			scores [leaderboardId] = score;
		Host.Print ("[games] submitted " + score + " to " + leaderboardId);
		if (GoogleGPGSAgent.OnScoreSubmitted != null)
			GoogleGPGSAgent.OnScoreSubmitted (leaderboardId);
	}

	public void ShowLeaderboard (string leaderboardId)
	{
		long best;
		scores.TryGetValue (leaderboardId, out best);
		Host.Print ("[games] leaderboard " + leaderboardId + ": best " + best);
	}

	public void UnlockAchievement (string achievementId)
	{
		if (!UnlockedAchievements.Contains (achievementId))
			UnlockedAchievements.Add (achievementId);
	}

	public void ShowAchievements ()
	{
		Host.Print ("[games] achievements: " + string.Join (", ", UnlockedAchievements));
	}
}

public class GoogleGPGSAgent
{
	public static Action<string> OnScoreSubmitted;
}
