// The start: runs the game from level 0, takes one typed command a line, runs one simulated
// second after each and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Game
{
	static readonly FieldInfo InitShapePos = typeof (ShapItemController).GetField ("InitShapePos", BindingFlags.NonPublic | BindingFlags.Instance);
	static ShapItemController held;

	public static void Main ()
	{
		Start ();
		Console.WriteLine (Screen ());
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Console.WriteLine (Run (line));
	}

	/// <summary>As a fresh start of the app: the services forget their state and level 0 loads.</summary>
	public static void Start ()
	{
		Host.Reset ();
		GoogleGPGS.instance = null;
		GoogleIAB.instance = null;
		AdmobAd.instance = null;
		held = null;
		Levels.Register ();
		Application.LoadLevel (0);
		Host.Frame ();
	}

	public static string Run (string command)
	{
		string[] words = command.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float seconds = 1;
		string verb = words.Length > 0 ? words [0] : "";
		int slot, row, col;
		float wait;
		if (verb == "tap" && words.Length == 2)
			Tap (words [1]);
		else if (verb == "key" && words.Length == 2 && words [1] == "escape")
			Host.PressKey (KeyCode.Escape);
		else if (verb == "press" && words.Length == 2 && int.TryParse (words [1], out slot))
			Press (slot);
		else if (verb == "move" && words.Length == 3 && int.TryParse (words [1], out row) && int.TryParse (words [2], out col))
			Move (row, col);
		else if (verb == "release")
			Release ();
		else if (verb == "pick" && words.Length == 3)
			Pick (words [1], words [2]);
		else if (verb == "wait" && words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out wait))
			seconds += wait;
		else
			Host.Print ("unknown command: " + command);
		Host.Run (seconds);
		return Screen ();
	}

	static void Tap (string name)
	{
		GameObject button = Host.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy && o.GetComponent<UIButton> ());
		if (button)
			Host.Send (button, "OnClick");
		else
			Host.Print ("nothing there: " + name);
	}

	static void Pick (string name, string item)
	{
		UIPopupList list = Host.Objects.Where (o => o.name == name && o.activeInHierarchy).Select (o => o.GetComponent<UIPopupList> ()).FirstOrDefault (l => l);
		if (list && list.items.Contains (item))
			list.value = item;
		else
			Host.Print ("nothing there: " + name + " " + item);
	}

	static void Press (int slot)
	{
		ShapItemController shape = Slot (slot);
		if (shape && shape.collider.enabled) {
			held = shape;
			Host.Send (shape.gameObject, "OnPress", true);
		} else
			Host.Print ("nothing there: slot " + slot);
	}

	static bool Holding {
		get { return held && held.ShapeStatusValue == ShapItemController.ShapeStatus.pressed; }
	}

	// Drags the held shape so that its table's cell (0,0) lies over board cell (row, col).
	static void Move (int row, int col)
	{
		if (!Holding) {
			Host.Print ("nothing held");
			return;
		}
		Transform grid = GamePlayController.Instance.GameBlockGridController.transform;
		Vector3 d = grid.position + new Vector3 (GameConstant.BLOCK_WIDTH * col, -GameConstant.BLOCK_HEIGHT * row, 0) - held.transform.position;
		Vector3 scale = held.transform.parent.lossyScale;
		Host.Send (held.gameObject, "OnDrag", new Vector2 (d.x / scale.x, d.y / scale.y));
	}

	static void Release ()
	{
		if (Holding)
			Host.Send (held.gameObject, "OnPress", false);
		else
			Host.Print ("nothing held");
		held = null;
	}

	// The active tray shape whose slot position is the given one (1-3).
	static ShapItemController Slot (int slot)
	{
		foreach (GameObject o in Host.Objects) {
			ShapItemController shape = o.GetComponent<ShapItemController> ();
			if (shape && o.activeInHierarchy && Math.Round ((((Vector3)InitShapePos.GetValue (shape)).x + 570) / GameConstant.GAME_SHAPE_WIDTH) == slot - 1)
				return shape;
		}
		return null;
	}

	static bool Under (GameObject o, string name)
	{
		for (Transform t = o.transform; t; t = t.parent)
			if (t.name == name)
				return true;
		return false;
	}

	public static string Screen ()
	{
		StringBuilder screen = new StringBuilder ();
		StringBuilder labels = new StringBuilder ("labels:"), sprites = new StringBuilder ("sprites:"), lists = new StringBuilder ("lists:"), buttons = new StringBuilder ("buttons:");
		screen.Append ("== level " + Application.loadedLevel + " | banner: " + (AdmobAd.Instance ().BannerShown ? "shown" : "none"));
		if (SoundController.Instance)
			screen.Append (" | music: " + (SoundController.Instance.BackMusicAudio.mute ? "muted" : "on"));
		foreach (GameObject o in Host.Objects) {
			if (!o.activeInHierarchy || Under (o, "BlockGrid") || Under (o, "ShapeItemPanel"))
				continue;
			UILabel label = o.GetComponent<UILabel> ();
			UISprite sprite = o.GetComponent<UISprite> ();
			UIPopupList list = o.GetComponent<UIPopupList> ();
			if (label)
				labels.Append (" " + o.name + "=" + label.text);
			if (sprite && !string.IsNullOrEmpty (sprite.spriteName))
				sprites.Append (" " + o.name + "=" + sprite.spriteName);
			if (list)
				lists.Append (" " + o.name + "=" + list.value + " (" + string.Join (", ", list.items) + ")");
			if (o.GetComponent<UIButton> ())
				buttons.Append (" " + o.name);
		}
		GameObject back = Host.Find ("BackSprite");
		if (back)
			screen.Append (" | background: " + (back.GetComponent<UISprite> ().color == GameConstant.BACKGROUND_COLOR_DAY ? "day" : "night"));
		GamePlayController game = GamePlayController.Instance;
		if (game)
			screen.Append (" | cells: " + (game.GetComponentsInChildren<BlockTileController> ().Any (t => !t.IsFillBlock && t.TileColor == GameConstant.BLOCK_MARK_COLOR_NORMAL_NIGHT) ? "night" : "day"));
		screen.AppendLine (" | language: " + Localization.language).AppendLine (labels.ToString ()).AppendLine (sprites.ToString ()).AppendLine (lists.ToString ()).AppendLine (buttons.ToString ());
		if (game)
			Board (game, screen);
		return screen.ToString ();
	}

	static void Board (GamePlayController game, StringBuilder screen)
	{
		for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; row++) {
			for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; col++) {
				BlockTileController tile = game.GameBlockGridController.transform.Find ("BlockLineGrid" + (row + 1) + "/BlockSprite" + (col + 1)).GetComponent<BlockTileController> ();
				screen.Append (tile.IsFillBlock ? '#' : tile.TileColor == GameConstant.BLOCK_MARK_COLOR_CANPLACEING ? '+' : tile.TileColor == GameConstant.BLOCK_MARK_COLOR_CANNOTPLACEING ? 'x' : '.');
			}
			screen.AppendLine ();
		}
		screen.AppendLine ("tray:");
		ShapItemController[] slots = { Slot (1), Slot (2), Slot (3) };
		for (int row = 0; row < GameConstant.SHAPE_MAX_SIZE; row++) {
			foreach (ShapItemController shape in slots) {
				for (int col = 0; col < GameConstant.SHAPE_MAX_SIZE; col++)
					screen.Append (shape == null ? ' ' : shape.IsExistTile (row, col) ? '#' : '.');
				screen.Append ("   ");
			}
			screen.AppendLine ();
		}
		screen.AppendLine ("undo " + game.RemainUndoCount + " | redo " + game.RemainRedoCount + " | hand: " + (game.TutorialHandObject.activeSelf ? "shown" : "hidden") + (Holding ? " | held" : ""));
	}
}
