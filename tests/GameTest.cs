using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a fresh launch of the game, with one save folder for the whole run that is
/// emptied first (GameConstant fixes its save paths at first use).
/// </summary>
public abstract class GameTest
{
	static readonly string SaveFolder = Path.Combine (Path.GetTempPath (), "block-puzzle-tests-" + Environment.ProcessId);

	protected GameTest ()
	{
		Environment.SetEnvironmentVariable ("GAME_DATA_PATH", SaveFolder);
		Directory.CreateDirectory (SaveFolder);
		foreach (string file in Directory.GetFiles (SaveFolder))
			File.Delete (file);
		Game.Start ();
	}

	/// <summary>Runs the commands as typed and returns the last screen.</summary>
	protected static string Run (params string[] commands)
	{
		string screen = Game.Screen ();
		foreach (string command in commands)
			screen = Game.Run (command);
		return screen;
	}

	protected static string Printed {
		get { return string.Join ("\n", Host.Printed); }
	}

	protected static int Count (string line)
	{
		return Host.Printed.Count (l => l == line);
	}

	/// <summary>The ten board rows of the screen.</summary>
	protected static string[] Board (string screen)
	{
		string[] lines = screen.Split ('\n');
		int first = Array.FindIndex (lines, l => l.StartsWith ("buttons:")) + 1;
		return lines.Skip (first).Take (10).Select (l => l.TrimEnd ('\r')).ToArray ();
	}

	/// <summary>Each row and column has two single gaps, so only a one-cell shape fits.</summary>
	protected static string[] Gaps {
		get { return Enumerable.Range (0, 10).Select (r => new string (Enumerable.Range (0, 10).Select (c => c == r || c == (r + 5) % 10 ? '.' : '#').ToArray ())).ToArray (); }
	}

	protected static void Settings (Action change)
	{
		GameSetting.LoadGameSetting ();
		change ();
		GameSetting.SaveGameSetting ();
	}

	/// <summary>Writes a game in progress as the game saves it (a shape of -1 is an empty slot), then goes on to the menu, which resumes it.</summary>
	protected static string Resume (string[] board, int score, params int[] shapes)
	{
		Save (board, score, shapes);
		return Run ("wait 2");
	}

	protected static void Save (string[] board, int score, params int[] shapes)
	{
		using (BinaryWriter grid = new BinaryWriter (File.Create (GameConstant.FILEPATH_GRID_DATA))) {
			foreach (string row in board)
				foreach (char cell in row) {
					grid.Write (cell == '#');
					grid.Write (0.5f);
					grid.Write (0.5f);
					grid.Write (0.5f);
				}
			grid.Write (score);
		}
		using (BinaryWriter tray = new BinaryWriter (File.Create (GameConstant.FILEPATH_SHAPELIST_DATA)))
			foreach (int shape in shapes) {
				tray.Write (shape >= 0);
				if (shape >= 0) {
					tray.Write (shape);
					tray.Write (false);
				}
			}
		Settings (() => {
			GameSetting.IsTutrialShown = true;
			GameSetting.IsMustLoadGame = true;
		});
	}

	protected static string Empty {
		get { return ".........."; }
	}

	protected static string[] EmptyBoard {
		get { return Enumerable.Repeat (Empty, 10).ToArray (); }
	}
}
