/*
 * Pushes the game to its edges with prepared boards and saves: blocked and off-board drops, a last
 * fitting hole, a broken save, undo and redo where they must not act, first-launch settings and
 * purchase reports.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void A_shape_over_a_filled_cell_or_past_the_edge_cannot_be_placed ()
	{
		string[] board = EmptyBoard;
		board [5] = ".....#....";
		Resume (board, 0, 5, 8, 5);
		// The 2x2 shape 5 at row 4, column 4 overlaps the filled cell at row 5, column 5, so the
		// preview shows 'x' and release leaves the board as saved; shape 8 from column 7 runs past
		// column 9 the same way.
		string screen = Run ("press 1", "move 4 4");
		Assert.Equal ("....xx....", Board (screen) [4]);
		Assert.Equal ("....x#....", Board (screen) [5]);
		int failed = Count ("[sound] BlockPlacingFailedSound");
		screen = Run ("release");
		Assert.Equal (board, Board (screen));
		Assert.Equal (failed + 1, Count ("[sound] BlockPlacingFailedSound"));
		Assert.Equal (".......xxx", Board (Run ("press 2", "move 0 7")) [0]);
		Assert.Equal (board, Board (Run ("release")));
	}

	[Fact]
	public void The_game_goes_on_while_one_shape_fits_in_the_last_corner ()
	{
		// Row 9 is open only at columns 8 and 9, where shape 1 fits, so the game goes on; filling
		// that pair completes row 9 alone, as columns 8 and 9 still have holes in rows 3 and 4.
		string[] board = Gaps;
		board [8] = "###.######";
		board [9] = "########..";
		string screen = Resume (board, 0, 2, 1, 2);
		Assert.DoesNotContain ("EndHome", screen);
		Run ("press 2", "move 9 8", "release");
		Assert.Equal (4 + 20, GamePlayController.Instance.CurrentScore);
	}

	[Fact]
	public void A_damaged_save_or_an_empty_slot_deals_a_fresh_tray ()
	{
		string[] board = EmptyBoard;
		board [0] = "#.........";
		Save (board, 30, 0, GameConstant.GAME_SHAPE_COUNT, 0);
		// The grid file is 100 cells of 13 bytes plus a 4-byte score, 1304 bytes; cut to 200 it
		// must give an empty board and score 0.
		using (FileStream grid = File.OpenWrite (GameConstant.FILEPATH_GRID_DATA))
			grid.SetLength (200);
		string screen = Run ("wait 2");
		Assert.StartsWith ("== level 2", screen);
		Assert.Equal (EmptyBoard, Board (screen));
		Assert.Equal (0, GamePlayController.Instance.CurrentScore);
		Assert.Contains ("[log] Invalid shape data", Printed);
		Assert.Equal (1, Count ("[sound] BlockCommingSound"));
		Game.Start ();
		screen = Resume (board, 30, 0, -1, 0);
		Assert.Equal ("#.........", Board (screen) [0]);
		Assert.Equal (1, Count ("[sound] BlockCommingSound"));
	}

	[Fact]
	public void Undo_and_redo_do_nothing_in_the_tutorial_or_after_the_end ()
	{
		Assert.Contains ("undo 3 | redo 3", Run ("wait 2", "tap Play", "wait 1", "press 2", "move 0 0", "release", "tap Undo", "tap Redo"));
		Game.Start ();
		Resume (Gaps, 0, 1, 1, 2);
		Assert.Contains ("undo 3 | redo 3", Run ("tap Undo", "tap Redo"));
		Assert.Equal (0, Count ("[sound] BlockCommingSound"));
	}

	[Fact]
	public void Achievements_unlock_up_to_the_high_score ()
	{
		GameSetting.GameHighScore = 500;
		GlobalAction.UnlockArchivement ();
		Assert.Equal (new[] { GameConstant.ARCHIVEMENT_ID_POINTS_100, GameConstant.ARCHIVEMENT_ID_POINTS_500 }, GoogleGPGS.Instance ().UnlockedAchievements);
	}

	[Fact]
	public void First_launch_has_sound_music_and_day_on_and_everything_else_off ()
	{
		GameSetting.LoadGameSetting ();
		Assert.True (GameSetting.SoundOnStatus && GameSetting.MusicOnStatus && GameSetting.DayNightStatus);
		Assert.False (GameSetting.NoADEnabled || GameSetting.IsTutrialShown || GameSetting.IsMustLoadGame);
		Assert.Equal (0, GameSetting.GameHighScore);
	}

	[Fact]
	public void Only_an_owned_no_ads_item_turns_ads_off ()
	{
		Run ("wait 2", "tap AboutUs");
		GoogleIABAgent.OnOwnedItemReported ("another_item");
		Assert.True (AdmobAd.Instance ().BannerShown);
		GoogleIABAgent.OnOwnedItemReported (GameConstant.IAP_ITEM_ID_NOAD);
		Assert.False (AdmobAd.Instance ().BannerShown);
		Assert.True (GameSetting.NoADEnabled);
	}
}
