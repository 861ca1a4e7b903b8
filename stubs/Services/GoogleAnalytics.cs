// Stand-in for the analytics plug-in: a component whose Awake sets instance and keeps it across
// levels; LogScreen prints what would be sent. No network.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void LogScreen (string title)
	{
		Host.Print ("[analytics] " + title);
	}
}
