// The engine's part that Unity's scene and prefab files would play: builds levels 0-2 and the
// prefabs, and wires every public field the scripts expect.
using System.Reflection;
using UnityEngine;

public static class Levels
{
	// Shape prefabs 1..21 as rows of their 5x5 table, '#' where a tile is.
	static readonly string[] Shapes = {
		"#", "##", "#/#", "###", "#/#/#", "##/##", "####", "#/#/#/#", "#####", "#/#/#/#/#", "###/###/###",
		"##/#", "##/.#", "#/##", ".#/##", "###/#/#", "###/..#/..#", "#/#/###", "..#/..#/###", "###/###", "##/##/##"
	};

	public static void Register ()
	{
		Localization.knownLanguages = new[] { "English", "Deutsch" };
		Host.Level (0, Splash);
		Host.Level (1, Menu);
		Host.Level (2, Play);
		for (int i = 0; i < Shapes.Length; i++) {
			string pattern = Shapes [i];
			Host.Prefab ("Shape/ShapItem" + (i + 1), () => Shape (pattern));
		}
		Host.Prefab ("ScorePopupPanel", ScorePopup);
	}

	static GameObject Node (string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject node = new GameObject (name);
		node.transform.parent = parent;
		node.transform.localPosition = new Vector3 (x, y, 0);
		return node;
	}

	// A button for each public handler of the script, named after it without "Button".
	static void Buttons (MonoBehaviour target, string prefix)
	{
		foreach (MethodInfo handler in target.GetType ().GetMethods (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			if (handler.Name.EndsWith ("Button"))
				Node (prefix + handler.Name.Replace ("Button", ""), target.transform).AddComponent<UIButton> ().onClick.Add (new EventDelegate (target, handler.Name));
	}

	static T Panel<T> (string name, Transform parent, string prefix) where T : MonoBehaviour, new()
	{
		T panel = Node (name, parent).AddComponent<T> ();
		Buttons (panel, prefix);
		panel.gameObject.SetActive (false);
		return panel;
	}

	static void Splash ()
	{
		Node ("SplashScreen").AddComponent<SplashScreen> ();
		Node ("GoogleAnalytics").AddComponent<GoogleAnalytics> ();
	}

	static void Menu ()
	{
		SoundController sound = Node ("SoundController").AddComponent<SoundController> ();
		sound.BackMusicAudio = sound.gameObject.AddComponent<AudioSource> ();
		sound.SoundAudio = sound.gameObject.AddComponent<AudioSource> ();
		foreach (FieldInfo clip in typeof (SoundController).GetFields ())
			if (clip.FieldType == typeof (AudioClip))
				clip.SetValue (sound, new AudioClip (clip.Name));

		MainPanelScript main = Node ("MainPanel").AddComponent<MainPanelScript> ();
		main.BackSprite = Node ("BackSprite", main.transform).AddComponent<UISprite> ();
		main.HighScoreLabel = Node ("HighScoreLabel", main.transform).AddComponent<UILabel> ();
		Buttons (main, "");
		main.DayNightToggleSprite = main.transform.Find ("DayNightToggle").gameObject.AddComponent<UISprite> ();
		main.MailButtonObject = main.transform.Find ("Mail").gameObject;
		main.RestorePurchaseButton = main.transform.Find ("Restore").gameObject;
		main.AboutUsPanelObject = Panel<AboutUsPanelController> ("AboutUsPanel", main.transform, "About").gameObject;
		main.ExitPanelObject = Panel<ExitPanelController> ("ExitPanel", main.transform, "Exit").gameObject;
		GameObject languages = Node ("LanguageList", main.transform);
		languages.AddComponent<UIPopupList> ();
		languages.AddComponent<LanguageSelection> ();
	}

	static void Play ()
	{
		GamePlayController game = Node ("GamePlay").AddComponent<GamePlayController> ();
		game.GameBlockGridController = Node ("BlockGrid", game.transform).AddComponent<BlockGridController> ();
		for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; row++) {
			GameObject line = Node ("BlockLineGrid" + (row + 1), game.GameBlockGridController.transform, 0, -GameConstant.BLOCK_HEIGHT * row);
			for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; col++) {
				GameObject block = Node ("BlockSprite" + (col + 1), line.transform, GameConstant.BLOCK_WIDTH * col, 0);
				block.AddComponent<UISprite> ();
				block.AddComponent<BlockTileController> ();
			}
		}

		// At 2/3 scale a held shape (1.5) matches the board, and a shape in the tray lies below it.
		game.ShapPanelController = Node ("ShapeItemPanel", game.transform, 540, -1300).AddComponent<ShapeItemPanelController> ();
		game.ShapPanelController.transform.localScale = Vector3.one * (2f / 3);

		game.MainMenuController = Node ("PlayMenuPanel", game.transform).AddComponent<PlayMenuPanelController> ();
		Buttons (game.MainMenuController, "");
		GameEndPanelController end = Panel<GameEndPanelController> ("GameEndPanel", game.MainMenuController.transform, "End");
		end.GameScoreLabel = Node ("GameScoreLabel", end.transform).AddComponent<UILabel> ();
		end.EndMarkSprite = Node ("EndMarkSprite", end.transform).AddComponent<UISprite> ();
		game.MainMenuController.GameEndPanel = end;

		game.TutorialHandObject = Node ("TutorialHand", game.transform);
	}

	static GameObject Shape (string pattern)
	{
		GameObject shape = Node ("ShapItem");
		shape.AddComponent<ShapItemController> ();
		shape.AddComponent<Collider> ();
		Transform table = Node ("Table", shape.transform).transform;
		string[] rows = pattern.Split ('/');
		for (int row = 0; row < rows.Length; row++)
			for (int col = 0; col < rows [row].Length; col++)
				if (rows [row] [col] == '#')
					Node ("TileSprite" + (row * GameConstant.SHAPE_MAX_SIZE + col + 1), table, GameConstant.BLOCK_WIDTH * col, -GameConstant.BLOCK_HEIGHT * row).AddComponent<UISprite> ();
		return shape;
	}

	static GameObject ScorePopup ()
	{
		ScorePopupController popup = Node ("ScorePopupPanel").AddComponent<ScorePopupController> ();
		popup.ScoreLabel = Node ("ScoreLabel", popup.transform).AddComponent<UILabel> ();
		return popup.gameObject;
	}
}
