using UnityEngine;

/// <summary>
/// Shows the points won where they were won, then removes itself.
/// </summary>
public class ScorePopupController:MonoBehaviour
{
		public UILabel ScoreLabel;

		public void SetScore (int score)
		{
				ScoreLabel.text = "+" + score.ToString ();
				Destroy (gameObject, 1.5f);
		}
}
