using UnityEngine;
using System.Collections;

/// <summary>
/// It's Splash screen object controller
/// </summary>
public class SplashScreen : MonoBehaviour 
{
	void Start () 
	{
		StartCoroutine(GoNextScene());
	}
	
	void Update () 
	{	
	}

	IEnumerator GoNextScene()
	{
		// Loads scene index 1 after two one-second waits, about two seconds in total.
		yield return new WaitForSeconds(1.0f);
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(1);
	}
}
