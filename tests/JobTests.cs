/*
 * Drives the game through typed commands and checks the text screen, the printed log of sounds,
 * ads and service calls, and the live controllers behind them. Tests either go through the splash
 * and menu with "wait 2" or jump into a saved game with Resume. A Game.Start inside a test
 * relaunches on the same save folder to check what persisted. Slot, Shapes and Tile reach one tray
 * shape, the active shape objects and one grid cell. Screens mark filled cells with '#', a fitting
 * preview with '+' and a blocked one with 'x'.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job the game offers, through the levels example/ builds and typed commands.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// The five lines after "tray:" hold the three slots side by side, eight characters apart, so
	/// slot 2, for example, is characters 8 to 12 of each line.
	/// </summary>
	static string[] Slot (string screen, int slot)
	{
		string[] lines = screen.Split ('\n');
		int first = System.Array.IndexOf (lines, "tray:") + 1;
		return lines.Skip (first).Take (5).Select (l => l.Substring ((slot - 1) * 8, 5)).ToArray ();
	}

	static ShapItemController[] Shapes ()
	{
		// The implicit bool drops objects without the controller and destroyed ones, and
		// activeSelf drops inactive shapes.
		return Host.Objects.Select (o => o.GetComponent<ShapItemController> ()).Where (s => s && s.gameObject.activeSelf).ToArray ();
	}

	static BlockTileController Tile (int row, int col)
	{
		// Grid children are numbered from 1, so row 0, column 0 is BlockLineGrid1/BlockSprite1.
		return GamePlayController.Instance.GameBlockGridController.transform.Find ("BlockLineGrid" + (row + 1) + "/BlockSprite" + (col + 1)).GetComponent<BlockTileController> ();
	}

	[Fact]
	public void Start_shows_the_splash_then_the_menu_after_two_seconds ()
	{
		Assert.StartsWith ("== level 0", Run ("wait 0.9"));
		Assert.StartsWith ("== level 1", Run ("wait 0"));
	}

	[Fact]
	public void Menu_shows_saved_high_score_and_look_and_signs_in ()
	{
		Settings (() => {
			GameSetting.GameHighScore = 120;
			GameSetting.DayNightStatus = false;
		});
		string menu = Run ("wait 2");
		Assert.Contains ("banner: none | music: on | background: night", menu);
		Assert.Contains ("HighScoreLabel=120", menu);
		Assert.Contains ("DayNightToggle=DayButton", menu);
		Assert.Contains ("[games] signed in", Printed);
	}

	[Fact]
	public void Day_night_toggle_flips_and_survives_a_restart ()
	{
		// A first launch is in day mode, so the toggle offers night; one tap switches it, and the
		// choice is read back after relaunch and used for the tile colour.
		Assert.Contains ("DayNightToggle=NightButton", Run ("wait 2"));
		string menu = Run ("tap DayNightToggle");
		Assert.Contains ("DayNightToggle=DayButton", menu);
		Assert.Contains ("background: night", menu);
		Game.Start ();
		Assert.Contains ("background: night", Run ("wait 2"));
		Run ("tap Play");
		Assert.Equal (GameConstant.BLOCK_MARK_COLOR_NORMAL_NIGHT, Tile (0, 0).TileColor);
	}

	[Fact]
	public void Play_opens_the_game_with_a_banner_and_the_tutorial_first ()
	{
		string game = Run ("wait 2", "tap Play", "wait 1");
		Assert.StartsWith ("== level 2 | banner: shown", game);
		Assert.Contains ("hand: shown", game);
	}

	[Fact]
	public void Tutorial_teaches_both_drops_then_never_comes_again ()
	{
		string screen = Run ("wait 2", "tap Play", "wait 1");
		Assert.Equal ("####.#####", Board (screen) [3]);
		Assert.Equal (new[] { "#....", "#....", "#....", ".....", "....." }, Slot (screen, 2));
		// Holding a shape hides the pointing hand, and letting go without placing it shows the
		// hand again.
		Assert.Contains ("hand: hidden", Run ("press 2"));
		Assert.Contains ("hand: shown", Run ("release"));
		screen = Run ("press 2", "move 0 0", "release");
		Assert.Equal (Empty, Board (screen) [0]);
		Assert.Equal ("####.#####", Board (screen) [5]);
		Assert.Contains ("hand: shown", screen);

		// The vertical piece at column 4 is followed by a horizontal three-cell piece in slot 2;
		// dropping that at row 4, column 3 empties the board without scoring and a normal tray of
		// three follows.
		screen = Run ("press 2", "move 3 4", "release", "wait 2");
		Assert.Equal ("...###....", Board (screen) [0]);
		Assert.Equal (Empty, Board (screen) [4]);
		Assert.Equal ("###..", Slot (screen, 2) [0]);
		screen = Run ("press 2", "move 4 3", "release", "wait 2");
		Assert.Contains ("hand: hidden", screen);
		Assert.All (Board (screen), row => Assert.Equal (Empty, row));
		Assert.Equal (0, GamePlayController.Instance.CurrentScore);
		Assert.Equal (3, Shapes ().Length);

		Game.Start ();
		GameSetting.LoadGameSetting ();
		Assert.True (GameSetting.IsTutrialShown);
	}

	[Fact]
	public void Deal_slides_in_three_shapes_of_different_colours_and_deals_again_when_all_are_placed ()
	{
		Settings (() => GameSetting.IsTutrialShown = true);
		Run ("wait 2");
		// Clicking Play without a typed command lets the clock stop at 0.3 s while the shapes
		// still slide in from the right; a second later they rest 375 apart.
		Host.Send (Host.Find ("Play"), "OnClick");
		Host.Run (0.3f);
		Assert.All (Shapes (), s => Assert.InRange (s.transform.localPosition.x, 200, 1499));
		Host.Run (1);
		Assert.Equal (new float[] { -570, -195, 180 }, Shapes ().Select (s => s.transform.localPosition.x));
		Assert.Equal (3, Shapes ().Select (s => s.GetComponentsInChildren<UISprite> () [0].color).Distinct ().Count ());

		Game.Start ();
		// Three one-cell shapes placed one by one empty the tray, and the log then holds exactly
		// one deal sound and the tray is full again.
		Resume (EmptyBoard, 0, 0, 0, 0);
		string screen = Run ("press 1", "move 0 0", "release", "press 2", "move 0 2", "release", "press 3", "move 0 4", "release");
		Assert.Equal ("#.#.#.....", Board (screen) [0]);
		Assert.Equal (1, Count ("[sound] BlockCommingSound"));
		Assert.Equal (3, Shapes ().Length);
	}

	[Fact]
	public void Drop_on_free_cells_places_the_shape_in_its_colour_and_scores ()
	{
		// Shape 5 is a 2x2 square, previewed with '+' before release; after release its four cells
		// take the shape's colour and the label shows +8.
		Resume (EmptyBoard, 0, 5, 5, 5);
		string screen = Run ("press 1", "move 0 0");
		Assert.Equal ("++........", Board (screen) [1]);
		Color colour = Shapes () [0].GetFirstTile ().GetComponent<UISprite> ().color;
		screen = Run ("release");
		Assert.Equal ("##........", Board (screen) [0]);
		Assert.Equal ("##........", Board (screen) [1]);
		Assert.Equal (colour, Tile (1, 1).TileColor);
		Assert.Contains ("ScoreLabel=+8", screen);
		Assert.Equal (1, Count ("[sound] BlockPlaingSound"));
		Assert.Equal (8, GamePlayController.Instance.CurrentScore);
	}

	[Fact]
	public void Full_row_and_column_clear_at_once_and_the_high_score_is_saved ()
	{
		// Column 9 is full except row 0, and row 0 is full except column 9, so one cell at row 0,
		// column 9 completes both lines at once.
		string[] board = Enumerable.Repeat (".........#", 10).ToArray ();
		board [0] = "#########.";
		Resume (board, 0, 0, 0, 0);
		Assert.Contains ("ScoreLabel=+20", Run ("press 1", "move 0 9", "release"));
		Assert.All (Board (Run ("wait 1")), row => Assert.Equal (Empty, row));
		Assert.Equal (2, Count ("[sound] BlockBreakingSound"));
		Assert.Equal (42, GamePlayController.Instance.CurrentScore);
		Game.Start ();
		GameSetting.LoadGameSetting ();
		Assert.Equal (42, GameSetting.GameHighScore);
	}

	[Fact]
	public void Game_over_shows_the_end_panel_and_unlocks_achievements ()
	{
		// Gaps leaves only single holes, so after the one-cell shape 0 fills one, shapes 1 and 2
		// fit nowhere and the game ends at 101, above the stored best of 0; the saved game is
		// dropped and the tray answers no more presses.
		Resume (Gaps, 99, 0, 1, 2);
		string screen = Run ("press 1", "move 0 0", "release", "wait 1");
		Assert.Contains ("GameScoreLabel=101", screen);
		Assert.Contains ("EndMarkSprite=HighScoreMark", screen);
		Assert.Equal (1, Count ("[sound] WinningSound"));
		Assert.Contains ("[ad] interstitial", Printed);
		Assert.Equal (new[] { GameConstant.ARCHIVEMENT_ID_POINTS_100 }, GoogleGPGS.Instance ().UnlockedAchievements);
		GameSetting.LoadGameSetting ();
		Assert.False (GameSetting.IsMustLoadGame);
		Run ("press 2");
		Assert.Contains ("nothing there: slot 2", Printed);
	}

	[Fact]
	public void End_panel_shares_shows_boards_restarts_and_goes_home ()
	{
		Settings (() => GameSetting.GameHighScore = 300);
		// Neither shape 1 nor 2 fits Gaps, so the resumed game ends at once with 120, below the
		// best of 300, hence the out-of-moves mark.
		string screen = Resume (Gaps, 120, 1, 1, 2);
		Assert.Contains ("GameScoreLabel=120", screen);
		Assert.Contains ("EndMarkSprite=OutofmoveMark", screen);
		Run ("tap EndShare", "tap EndLeaderboard", "tap EndArchivement");
		Assert.Contains ("[share] text/plain: 300 is my Highest score", Printed);
		Assert.Contains ("[games] leaderboard YOUR_LEADERBOARD_ID: best 300", Printed);
		Assert.Contains ("[games] achievements: YOUR_ACHIEVEMENT_ID_POINTS_100", Printed);
		screen = Run ("tap EndRestart");
		Assert.StartsWith ("== level 2", screen);
		Assert.DoesNotContain ("EndHome", screen);
		Assert.All (Board (screen), row => Assert.Equal (Empty, row));

		Game.Start ();
		Resume (Gaps, 120, 1, 1, 2);
		Assert.StartsWith ("== level 1", Run ("tap EndHome"));
		Game.Start ();
		Assert.StartsWith ("== level 1", Run ("wait 2"));
	}

	[Fact]
	public void Quitting_mid_game_resumes_the_board_score_and_tray ()
	{
		Settings (() => GameSetting.IsTutrialShown = true);
		// After one drop, slots 2 and 3 still hold shapes; a relaunch skips the menu and restores
		// board, those slots and score.
		string game = Run ("wait 2", "tap Play", "press 1", "move 0 0", "release", "wait 1");
		int score = GamePlayController.Instance.CurrentScore;
		Game.Start ();
		string resumed = Run ("wait 2");
		Assert.StartsWith ("== level 2", resumed);
		Assert.DoesNotContain ("Enter into Home Page", Printed);
		Assert.Equal (Board (game), Board (resumed));
		Assert.Equal (Slot (game, 2).Concat (Slot (game, 3)), Slot (resumed, 2).Concat (Slot (resumed, 3)));
		Assert.Equal (score, GamePlayController.Instance.CurrentScore);
	}

	[Fact]
	public void Undo_takes_back_the_last_shapes_three_times_a_game ()
	{
		Resume (EmptyBoard, 0, 0, 0, 0);
		// The second drop leaves row 5 and goes back to slot 2, taking the count from 3 to 2; the
		// next undo clears the first drop, a third with nothing placed leaves 1, and once 0 is
		// reached a drop stays.
		string screen = Run ("press 1", "move 0 0", "release", "press 2", "move 5 5", "release", "tap Undo");
		Assert.Equal (Empty, Board (screen) [5]);
		Assert.Equal ("#.........", Board (screen) [0]);
		Assert.Equal ("#....", Slot (screen, 2) [0]);
		Assert.Contains ("undo 2", screen);
		Assert.Equal (Empty, Board (Run ("tap Undo")) [0]);
		Assert.Contains ("undo 1", Run ("tap Undo"));
		Assert.Contains ("undo 0", Run ("press 1", "move 0 0", "release", "tap Undo"));
		Assert.Equal ("#.........", Board (Run ("press 1", "move 0 0", "release", "tap Undo")) [0]);
	}

	[Fact]
	public void Redo_deals_a_fresh_tray_three_times_a_game ()
	{
		Resume (EmptyBoard, 0, 0, 0, 0);
		// A fourth tap, with none left, stays at 0 and deals nothing, so three deal sounds in all.
		ShapItemController[] before = Shapes ();
		Assert.Contains ("redo 2", Run ("tap Redo"));
		Assert.Empty (Shapes ().Intersect (before));
		Assert.Equal (3, Shapes ().Length);
		Assert.Contains ("redo 0", Run ("tap Redo", "tap Redo", "tap Redo"));
		Assert.Equal (3, Count ("[sound] BlockCommingSound"));
	}

	[Fact]
	public void About_opens_with_a_banner_and_its_links ()
	{
		Assert.Contains ("banner: shown", Run ("wait 2", "tap AboutUs"));
		Run ("tap AboutFacebook", "tap AboutTwitter", "tap AboutMail", "tap AboutShare");
		Assert.Contains ("[url] https://social.example/pages/puzzle-game-page", Printed);
		Assert.Contains ("[url] https://microblog.example/puzzlegamepage", Printed);
		Assert.Contains ("[url] mailto:feedback@mail.example", Printed);
		Assert.Contains ("[share] text/plain: Check this Cool", Printed);
		string menu = Run ("tap AboutHome");
		Assert.Contains ("banner: none", menu);
		Assert.DoesNotContain ("AboutHome", menu);
	}

	[Fact]
	public void Escape_closes_about_then_toggles_the_exit_dialog ()
	{
		Assert.DoesNotContain ("AboutHome", Run ("wait 2", "tap AboutUs", "key escape"));
		string menu = Run ("key escape");
		Assert.Contains ("banner: shown", menu);
		Assert.Contains ("ExitNo", menu);
		Assert.Contains ("banner: none", Run ("key escape"));
		Assert.DoesNotContain ("ExitNo", Run ("key escape", "tap ExitNo"));
		Run ("key escape", "tap ExitYes");
		Assert.True (Host.QuitRequested);
	}

	[Fact]
	public void Menu_buttons_share_mail_rate_and_show_the_boards ()
	{
		Settings (() => GameSetting.GameHighScore = 70);
		Run ("wait 2", "tap Share", "tap Mail", "tap Rate", "tap Leaderboard", "tap Archivement");
		Assert.Contains ("[share] text/plain: Check this Cool", Printed);
		Assert.Contains ("[url] mailto:feedback@mail.example", Printed);
		Assert.Contains ("[url] https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE", Printed);
		Assert.Contains ("[games] submitted 70 to YOUR_LEADERBOARD_ID\n[log] OnScoreSubmitted() Fired. leaderboardId: YOUR_LEADERBOARD_ID\n[games] leaderboard YOUR_LEADERBOARD_ID: best 70", Printed);
		Assert.Contains ("[games] achievements: ", Printed);
	}

	[Fact]
	public void Remove_ads_stays_unpaid_until_billing_reports_the_purchase ()
	{
		// Tapping NoAD only starts a purchase, so the banner stays until billing reports it
		// complete; then banner and interstitials stop and the setting is saved.
		Assert.Contains ("banner: shown", Run ("wait 2", "tap NoAD", "tap AboutUs"));
		Assert.Contains ("[billing] bpp_adremoval: not paid", Printed);
		GoogleIABAgent.OnPurchaseCompleted (new GoogleIABReceipt { sku = GameConstant.IAP_ITEM_ID_NOAD });
		Assert.False (AdmobAd.Instance ().BannerShown);
		Assert.Contains ("banner: none", Run ("tap AboutHome", "tap AboutUs"));
		GlobalAction.ShowInterstitialAD ();
		Assert.DoesNotContain ("[ad] interstitial", Printed);
		Game.Start ();
		GameSetting.LoadGameSetting ();
		Assert.True (GameSetting.NoADEnabled);
	}

	[Fact]
	public void Sound_follows_the_settings_and_one_controller_lives_across_levels ()
	{
		// Setting SoundOnStatus in memory, unsaved, is enough for the next click to play;
		// reloading level 1 keeps one SoundController.
		Settings (() => {
			GameSetting.SoundOnStatus = false;
			GameSetting.MusicOnStatus = false;
		});
		Assert.Contains ("music: muted", Run ("wait 2", "tap Share"));
		Assert.DoesNotContain ("[sound]", Printed);
		GameSetting.SoundOnStatus = true;
		Run ("tap Share");
		Assert.Contains ("[sound] ButtonClickSound", Printed);
		SoundController first = SoundController.Instance;
		Run ("tap Play");
		Application.LoadLevel (1);
		Run ("wait 0");
		Assert.Same (first, SoundController.Instance);
		Assert.Single (Host.Objects, o => o.GetComponent<SoundController> ());
	}

	[Fact]
	public void Language_list_holds_the_known_languages_and_sets_the_picked_one ()
	{
		Assert.Contains ("LanguageList=English (English, Deutsch)", Run ("wait 2"));
		Assert.Contains ("| language: Deutsch", Run ("pick LanguageList Deutsch"));
		Assert.Contains ("LanguageList=Deutsch (English, Deutsch)", Run ("pick LanguageList Esperanto"));
		Assert.Contains ("nothing there: LanguageList Esperanto", Printed);
		// Localization.language is static and outlives this test, so it is set back for the tests
		// that follow.
		Localization.language = "English";
	}

	[Fact]
	public void Interstitial_releases_a_held_shape ()
	{
		Resume (EmptyBoard, 0, 0, 0, 0);
		// An interstitial ends a drag: over the board the shape is placed at row 2, column 2,
		// while off the board it goes back to slot 2.
		Run ("press 1", "move 2 2");
		GlobalAction.ShowInterstitialAD ();
		Assert.Equal ("..#.......", Board (Run ("wait 0")) [2]);
		Run ("press 2", "move 20 20");
		GlobalAction.ShowInterstitialAD ();
		string screen = Run ("wait 0");
		Assert.Equal ("#....", Slot (screen, 2) [0]);
		Assert.Equal (1, Board (screen).Sum (row => row.Count (c => c == '#')));
	}
}
