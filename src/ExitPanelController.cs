using UnityEngine;

public class ExitPanelController:MonoBehaviour
{
		// Use this for initialization

		void Start ()
		{
		}
		
		// Update is called once per frame

		void Update ()
		{
		}

		/// <summary>
		/// Logs each time the panel becomes active, not only the first time.
		/// </summary>
		void OnEnable()
		{
		if(GoogleAnalytics.instance != null)
		{
			GoogleAnalytics.instance.LogScreen("Taken Exit");
		}
		}

		/// <summary>
		/// Application.Quit has no effect in the editor.
		/// </summary>
		public void YesButton ()
		{
				Application.Quit ();
		}
		
		public void NoButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.HideBannerAD ();
				this.gameObject.SetActive (false);
		}
}
