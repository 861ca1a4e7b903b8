using UnityEngine;

/// <summary>
/// The game level's menu panel: shows the end panel when the game ends, and runs Undo and Redo,
/// three of each a game, none while the tutorial runs or after the end.
/// </summary>
public class PlayMenuPanelController:MonoBehaviour
{
		public GameEndPanelController GameEndPanel;

		public void SetGameEnd (bool isHighScore)
		{
				GameEndPanel.gameObject.SetActive (true);
				GameEndPanel.SetGameEnd (isHighScore);
		}

		/// <summary>
		/// The grid is emptied first, since it reads where the placed shape still lies.
		/// </summary>
		public void UndoButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GamePlayController game = GamePlayController.Instance;
				if (game.IsTutroialProgressing || game.IsGameEnd || game.RemainUndoCount <= 0) {
						return;
				}

				ShapItemController shapeItem = game.ShapPanelController.GetLastMoveShape ();
				if (shapeItem == null) {
						return;
				}
				game.GameBlockGridController.UndoMove (shapeItem);
				game.ShapPanelController.UndoMove (shapeItem);
				game.RemainUndoCount--;
		}

		public void RedoButton ()
		{
				SoundController.Instance.PlayButtonClickSound ();
				GamePlayController game = GamePlayController.Instance;
				if (game.IsTutroialProgressing || game.IsGameEnd || game.RemainRedoCount <= 0) {
						return;
				}

				game.ShapPanelController.RedoShape ();
				game.RemainRedoCount--;
		}
}
