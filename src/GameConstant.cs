/*
 * Holds fixed values shared across the game: counts, sizes and scale for shapes and the block
 * grid, tint colors for day and night, store and achievement identifiers, and the two save-file
 * paths. All members are static readonly, so they are set once when the class is first used. That
 * first use is also when the save paths read Application.persistentDataPath.
 */
using System.IO;
using UnityEngine;

public class GameConstant
{
		public static readonly int GAME_SHAPE_COUNT 	= 21;
	public static readonly int SIMPLE_GAME_SHAPE_COUNT 	= 6;
		public static readonly float GAME_SHAPE_WIDTH = 375;
		public static readonly int SHAPE_MAX_SIZE = 5;
		public static readonly int BLOCK_HEIGHT = 105;
		public static readonly int BLOCK_WIDTH  = 108;
		/// <summary>
		/// The grid is 10 by 10, so a full board holds 100 cells.
		/// </summary>
		public static readonly int BLOCK_MATRIX_MAX_ROW = 10;
		public static readonly int BLOCK_MATRIX_MAX_COL = 10;
	
		public static readonly float SHAPE_NORMAL_SCALE = 0.75f;

		public static readonly float SHAPE_TOUCH_MOVE_HEIGHT = 250;
	
		/// <summary>
		/// The two marking tints differ only in which channel is held at 1: blue for the can-place
		/// tint and red for the cannot-place tint, both at alpha 0.8.
		/// </summary>
		public static readonly Color BLOCK_MARK_COLOR_CANPLACEING = new Color (0.8f, 0.8f, 1, 0.8f);
		public static readonly Color BLOCK_MARK_COLOR_CANNOTPLACEING = new Color (1, 0.8f, 0.8f, 0.8f);
		public static readonly Color BLOCK_MARK_COLOR_NORMAL_DAY = new Color (1, 1, 1, 1);
		public static readonly Color BLOCK_MARK_COLOR_NORMAL_NIGHT = new Color (0.49411765f, 0.49803922f, 0.5019608f, 1);
	
		public static readonly Color BACKGROUND_COLOR_DAY = new Color (1, 1, 1, 1);
		public static readonly Color BACKGROUND_COLOR_NIGHT = new Color (0.3f, 0.3f, 0.3f, 1);
	
		/// <summary>
		/// Eight tile colors written as 0-255 channel values divided by 255; for example, 92F / 255
		/// gives about 0.361. Any index into this array must stay within 0 to 7.
		/// </summary>
		public static readonly Color[] SHAPE_TILE_COLORS = 
		{
				new Color (92F / 255, 148F / 255, 190F / 255, 1),
				new Color (225F / 255, 100F / 255, 90F / 255, 1),
				new Color (147F / 255, 210F / 255, 111F / 255, 1),
				new Color (229F / 255, 69F / 255, 126F / 255, 1),
				new Color (8F / 255, 193F / 255, 121F / 255, 1),
				new Color (1, 196F / 255, 89F / 255, 1),
				new Color (237F / 255, 132F / 255, 62F / 255, 1),
				new Color (125F / 255, 127F / 255, 208F / 255, 1)
		};
	
		/// <summary>
		/// Compared against purchase receipts and owned-item reports in GlobalAction to switch ads
		/// off.
		/// </summary>
		public static readonly string IAP_ITEM_ID_NOAD = "bpp_adremoval";

		public static readonly string HIGH_SCORE_LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

		/// <summary>
		/// Each threshold in these names is matched by a score check in
		/// GlobalAction.UnlockArchivement.
		/// </summary>
		public static readonly string ARCHIVEMENT_ID_POINTS_100 = "YOUR_ACHIEVEMENT_ID_POINTS_100";
		public static readonly string ARCHIVEMENT_ID_POINTS_500 = "YOUR_ACHIEVEMENT_ID_POINTS_500";
		public static readonly string ARCHIVEMENT_ID_POINTS_750 = "YOUR_ACHIEVEMENT_ID_POINTS_750";
		public static readonly string ARCHIVEMENT_ID_POINTS_1000 = "YOUR_ACHIEVEMENT_ID_POINTS_1000";
		public static readonly string ARCHIVEMENT_ID_POINTS_1500 = "YOUR_ACHIEVEMENT_ID_POINTS_1500";
		public static readonly string ARCHIVEMENT_ID_POINTS_2000 = "YOUR_ACHIEVEMENT_ID_POINTS_2000";
		public static readonly string ARCHIVEMENT_ID_POINTS_2250 = "YOUR_ACHIEVEMENT_ID_POINTS_2250";
		public static readonly string ARCHIVEMENT_ID_POINTS_3000 = "YOUR_ACHIEVEMENT_ID_POINTS_3000";
		public static readonly string ARCHIVEMENT_ID_POINTS_4000 = "YOUR_ACHIEVEMENT_ID_POINTS_4000";
		public static readonly string ARCHIVEMENT_ID_POINTS_5000 = "YOUR_ACHIEVEMENT_ID_POINTS_5000";
		public static readonly string ARCHIVEMENT_ID_POINTS_10000 = "YOUR_ACHIEVEMENT_ID_POINTS_10000";
		public static readonly string ARCHIVEMENT_ID_POINTS_15000 = "YOUR_ACHIEVEMENT_ID_POINTS_15000";
		public static readonly string ARCHIVEMENT_ID_POINTS_25000 = "YOUR_ACHIEVEMENT_ID_POINTS_25000";
		public static readonly string ARCHIVEMENT_ID_POINTS_50000 = "YOUR_ACHIEVEMENT_ID_POINTS_50000";
		public static readonly string ARCHIVEMENT_ID_POINTS_150000 = "YOUR_ACHIEVEMENT_ID_POINTS_150000";
	
		/// <summary>
		/// Both paths sit under the per-user persistent data folder, so the files survive app
		/// restarts.
		/// </summary>
		public static readonly string FILEPATH_GRID_DATA = Path.Combine (Application.persistentDataPath, "blockgrid.dat");
		public static readonly string FILEPATH_SHAPELIST_DATA = Path.Combine (Application.persistentDataPath, "shapelist.dat");
}
