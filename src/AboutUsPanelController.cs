/*
 * Handles the About Us panel's buttons. Each plays the click sound when sound is on, then hands
 * off to a GlobalAction helper. The home button also removes the banner ad and deactivates the
 * panel itself.
 */
using UnityEngine;

public class AboutUsPanelController:MonoBehaviour
{
		// Use this for initialization

		void Start ()
		{
		}	
		// Update is called once per frame

		void Update ()
		{
		}

		public void FacebookButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.OpenOurFacebookPage ();
		}
	
		public void TwitterButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.OpenOurTwitterPage ();
	}
	
		public void MailButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.OpenSubjectMail ();
		}

		public void ShareButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.TextSharingWithMedia ();
		}
	
		public void HomeButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GlobalAction.HideBannerAD ();
				this.gameObject.SetActive (false);
		}
}
