/*
 * Runs the puzzle board: a fixed grid of tile components, held in one row-major array, that shapes
 * are dropped onto. Placement works by converting the first tile of a shape into a board row and
 * column, then walking the shape's square footprint from there. Full rows and columns are found,
 * cleared with a short animation and scored through the shared game controller. The board state
 * and score can be written to and read back from one binary file. InitBlockGridController must run
 * before any other method, because every method reads the array it fills.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class BlockGridController : MonoBehaviour {
	
	//The list of only block tiles
	private BlockTileController[,] blockTileList = new BlockTileController[GameConstant.BLOCK_MATRIX_MAX_ROW, GameConstant.BLOCK_MATRIX_MAX_COL];

	/// <summary>
	/// Filled by HaveMatchingLine and read by RemoveMatchedLines, so they hold the result of the
	/// latest scan only.
	/// </summary>
	private List<int> MatchedRowLineList = new List<int>();
	private List<int> MatchedColLineList = new List<int>();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// Resolves and caches the tile components; it does not reset their state, which InitBlcokList
	/// does.
	/// </summary>
	public void InitBlockGridController()
	{
		ConstructBlockList();
	}

	/// <summary>
	/// Clearing the fill flag before MarkAsNormal matters, since MarkAsNormal only changes colour
	/// and leaves the flag as it was.
	/// </summary>
	public void InitBlcokList()
	{
		for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; ++row)
		{
			for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; ++col)
			{
				blockTileList[row, col].IsFillBlock = false;
				blockTileList[row, col].MarkAsNormal();
			}
		}
	}

	/// <summary>
	/// Fills rows 3 to 5 in every column from 0 to 9 except column 4, grouping cells by colour
	/// index into separate pieces. That leaves a three-cell vertical gap, so a piece dropped into
	/// column 4 completes rows 3, 4 and 5 together.
	/// </summary>
	public void InitVerticalTutorialMode()
	{
		InitBlcokList();
		
		blockTileList[3, 0].IsFillBlock = true;
		blockTileList[3, 0].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[0]);
		blockTileList[3, 1].IsFillBlock = true;
		blockTileList[3, 1].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[0]);
		blockTileList[4, 0].IsFillBlock = true;
		blockTileList[4, 0].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[0]);
		blockTileList[5, 0].IsFillBlock = true;
		blockTileList[5, 0].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[0]);

		blockTileList[4, 1].IsFillBlock = true;
		blockTileList[4, 1].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[1]);
		blockTileList[4, 2].IsFillBlock = true;
		blockTileList[4, 2].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[1]);
		blockTileList[3, 2].IsFillBlock = true;
		blockTileList[3, 2].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[1]);
		
		blockTileList[5, 1].IsFillBlock = true;
		blockTileList[5, 1].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[2]);
		blockTileList[5, 2].IsFillBlock = true;
		blockTileList[5, 2].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[2]);
		blockTileList[5, 3].IsFillBlock = true;
		blockTileList[5, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[2]);
		blockTileList[4, 3].IsFillBlock = true;
		blockTileList[4, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[2]);
		blockTileList[3, 3].IsFillBlock = true;
		blockTileList[3, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[2]);

		blockTileList[3, 5].IsFillBlock = true;
		blockTileList[3, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[4, 5].IsFillBlock = true;
		blockTileList[4, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[5, 5].IsFillBlock = true;
		blockTileList[5, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[3, 6].IsFillBlock = true;
		blockTileList[3, 6].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[4, 6].IsFillBlock = true;
		blockTileList[4, 6].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[5, 6].IsFillBlock = true;
		blockTileList[5, 6].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[3, 7].IsFillBlock = true;
		blockTileList[3, 7].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[4, 7].IsFillBlock = true;
		blockTileList[4, 7].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[5, 7].IsFillBlock = true;
		blockTileList[5, 7].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);

		blockTileList[3, 8].IsFillBlock = true;
		blockTileList[3, 8].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[4]);
		blockTileList[3, 9].IsFillBlock = true;
		blockTileList[3, 9].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[4]);
		blockTileList[4, 9].IsFillBlock = true;
		blockTileList[4, 9].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[4]);
		blockTileList[5, 9].IsFillBlock = true;
		blockTileList[5, 9].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[4]);

		blockTileList[4, 8].IsFillBlock = true;
		blockTileList[4, 8].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[5]);
		blockTileList[5, 8].IsFillBlock = true;
		blockTileList[5, 8].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[5]);
	}

	/// <summary>
	/// Mirror of the vertical layout: columns 3 to 5 are filled in rows 0 to 9 except row 4. That
	/// leaves a three-cell horizontal gap, so filling row 4 there completes columns 3, 4 and 5.
	/// </summary>
	public void InitHorizontalTutorialMode()
	{
		InitBlcokList();
		
		blockTileList[0, 3].IsFillBlock = true;
		blockTileList[0, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[0]);
		blockTileList[1, 3].IsFillBlock = true;
		blockTileList[1, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[0]);
		blockTileList[0, 4].IsFillBlock = true;
		blockTileList[0, 4].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[0]);
		blockTileList[0, 5].IsFillBlock = true;
		blockTileList[0, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[0]);
		
		blockTileList[1, 4].IsFillBlock = true;
		blockTileList[1, 4].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[1]);
		blockTileList[2, 4].IsFillBlock = true;
		blockTileList[2, 4].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[1]);
		blockTileList[2, 3].IsFillBlock = true;
		blockTileList[2, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[1]);
		
		blockTileList[1, 5].IsFillBlock = true;
		blockTileList[1, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[2]);
		blockTileList[2, 5].IsFillBlock = true;
		blockTileList[2, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[2]);
		blockTileList[3, 5].IsFillBlock = true;
		blockTileList[3, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[2]);
		blockTileList[3, 4].IsFillBlock = true;
		blockTileList[3, 4].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[2]);
		blockTileList[3, 3].IsFillBlock = true;
		blockTileList[3, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[2]);
		
		blockTileList[5, 3].IsFillBlock = true;
		blockTileList[5, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[5, 4].IsFillBlock = true;
		blockTileList[5, 4].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[5, 5].IsFillBlock = true;
		blockTileList[5, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[6, 3].IsFillBlock = true;
		blockTileList[6, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[6, 4].IsFillBlock = true;
		blockTileList[6, 4].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[6, 5].IsFillBlock = true;
		blockTileList[6, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[7, 3].IsFillBlock = true;
		blockTileList[7, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[7, 4].IsFillBlock = true;
		blockTileList[7, 4].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		blockTileList[7, 5].IsFillBlock = true;
		blockTileList[7, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[3]);
		
		blockTileList[8, 3].IsFillBlock = true;
		blockTileList[8, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[4]);
		blockTileList[9, 3].IsFillBlock = true;
		blockTileList[9, 3].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[4]);
		blockTileList[9, 4].IsFillBlock = true;
		blockTileList[9, 4].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[4]);
		blockTileList[9, 5].IsFillBlock = true;
		blockTileList[9, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[4]);
		
		blockTileList[8, 4].IsFillBlock = true;
		blockTileList[8, 4].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[5]);
		blockTileList[8, 5].IsFillBlock = true;
		blockTileList[8, 5].MarkAsPlaced(GameConstant.SHAPE_TILE_COLORS[5]);
	}

	/// <summary>
	/// Writes, in row-major order, one bool and three floats (red, green, blue) per cell, then the
	/// score as an int. ReadBlockGrid reads the same sequence, so the two must change together.
	/// </summary>
	public void SaveBlockGrid()
	{
		FileStream file = null;
		try
		{
			// Snapshots the tiles into plain data before the file is created.
			BlockTileController.BlockData [,] SaveBlockList = new BlockTileController.BlockData[GameConstant.BLOCK_MATRIX_MAX_ROW, GameConstant.BLOCK_MATRIX_MAX_COL];
			for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; ++row)
			{
				for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; ++col)
				{
					BlockTileController.BlockData blockData = new BlockTileController.BlockData(blockTileList[row, col]);
					SaveBlockList[row, col] = blockData;
				}
			}
			
			file = File.Create(GameConstant.FILEPATH_GRID_DATA);
			BinaryWriter writer = new BinaryWriter(file);
			// Save the block states
			for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; ++row)
			{
				for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; ++col)
				{
					BlockTileController.BlockData blockData = SaveBlockList[row, col];
					writer.Write(blockData.IsFillBlock);
					writer.Write(blockData.r);
					writer.Write(blockData.g);
					writer.Write(blockData.b);
				}
			}
			// Save Current Score
			writer.Write(GamePlayController.Instance.CurrentScore);
			
			writer.Close();
		}
		catch (System.Exception e)
		{
			// Any error is only logged, and the file is closed if it was opened.
			Debug.Log (e.Message);
			if (file != null)
			{
				file.Close ();
			}
		}
	}

	/// <summary>
	/// The board is changed only after all cells have been read into LoadBlockList. A short or
	/// missing file therefore leaves the board as it was. A failure while reading the score, after
	/// the cells, still applies the grid but keeps the previous score.
	/// </summary>
	public void ReadBlockGrid()
	{
		BlockTileController.BlockData[,] LoadBlockList = null;
		
		FileStream file = null;
		try
		{
			file = File.OpenRead(GameConstant.FILEPATH_GRID_DATA);
			BinaryReader reader = new BinaryReader(file);
			// Read the block states
			BlockTileController.BlockData[,] readBlockList = new BlockTileController.BlockData[GameConstant.BLOCK_MATRIX_MAX_ROW, GameConstant.BLOCK_MATRIX_MAX_COL];
			for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; ++row)
			{
				for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; ++col)
				{
					BlockTileController.BlockData blockData = new BlockTileController.BlockData();
					blockData.IsFillBlock = reader.ReadBoolean();
					blockData.r = reader.ReadSingle();
					blockData.g = reader.ReadSingle();
					blockData.b = reader.ReadSingle();
					readBlockList[row, col] = blockData;
				}
			}
			LoadBlockList = readBlockList;
			// read Current Score
			GamePlayController.Instance.CurrentScore = reader.ReadInt32();
			
			file.Close();
		}
		catch (System.Exception e)
		{
			Debug.Log (e.Message);
			if (file != null)
			{
				file.Close ();
			}
		}
		
		if (LoadBlockList != null)
		{
			for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; ++row)
			{
				for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; ++col)
				{
					// Only filled cells are touched; unfilled tiles keep whatever state they had,
					// so the caller is expected to have reset the board first.
					if (LoadBlockList[row, col].IsFillBlock)
					{
						// MarkAsPlaced also sets the tile's fill flag, so no separate assignment
						// is needed.
						blockTileList[row, col].MarkAsPlaced(LoadBlockList[row, col].TileColor);
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears placement preview colours while leaving placed blocks untouched.
	/// </summary>
	public void MarkAsNormal()
	{
		for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; ++row)
		{
			for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; ++col)
			{
				if (!blockTileList[row, col].IsFillBlock)
					blockTileList[row, col].MarkAsNormal();
			}
		}
	}

	/// <summary>
	/// Colours only the empty cells under the dragged shape; cells of the shape that fall outside
	/// the board are not in the list and get no mark.
	/// </summary>
	public void MarkBlockAsPlacig(ShapItemController shapeItem, bool canPlace)
	{
		List<BlockTileController> blockList = GetMathingBlockListFromShape(shapeItem);
		foreach (BlockTileController blockTile in blockList)
		{
			if (!blockTile.IsFillBlock)
				blockTile.MarkAsPlacing(canPlace);
		}
	}

	/// <summary>
	/// Every placed cell takes the colour of the shape's first tile sprite.
	/// </summary>
	public void MarkBlockAsPlaced(ShapItemController shapeItem)
	{
		GameObject firstchild = shapeItem.GetFirstTile();
		List<BlockTileController> blockList = GetMathingBlockListFromShape(shapeItem);
		foreach (BlockTileController blockTile in blockList)
		{
			if (!blockTile.IsFillBlock)
				blockTile.MarkAsPlaced(firstchild.GetComponent<UISprite>().color);
		}
	}

	// Can place only when ROW, COL position of BLcok Grid can be changed to those of any tile of ShapItem
	public bool CanPlaceShape(ShapItemController shapeItem)
	{
		// The list omits cells that fall outside the board, so a count equal to the shape's tile
		// count proves every tile landed on the board. For example, a 4-tile shape with one tile
		// hanging off the right edge yields 3 and is rejected.
		List<BlockTileController> blockList = GetMathingBlockListFromShape(shapeItem);
		if (blockList.Count == shapeItem.GetShapeTileCount())
		{
			foreach (BlockTileController blockTile in blockList)
			{
				if (blockTile.IsFillBlock)
					return false;
			}
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Counts filled cells per row, then per column, refilling the two match lists. A cell at the
	/// crossing of a full row and a full column appears in both scans.
	/// </summary>
	public bool HaveMatchingLine() {
		
		MatchedRowLineList.Clear ();
		MatchedColLineList.Clear ();
		
		for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; ++row)
		{
			int cnt = 0;
			for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; ++col)
			{
				if (blockTileList[row, col].IsFillBlock)
					cnt ++;
			}
			
			if (cnt == GameConstant.BLOCK_MATRIX_MAX_COL)
			{
				MatchedRowLineList.Add(row);
			}
		}
		
		for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; ++col)
		{
			int cnt = 0;
			for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; ++row)
			{
				if (blockTileList[row, col].IsFillBlock)
					cnt ++;
			}
			
			if (cnt == GameConstant.BLOCK_MATRIX_MAX_COL)
			{
				MatchedColLineList.Add(col);
			}
		}
		
		if (MatchedRowLineList.Count > 0 || MatchedColLineList.Count > 0)
			return true;
		else
			return false;
	}

	// set the matching line block to NOT filled, and increase the current score.
	public IEnumerator RemoveMatchedLines()
	{
		if (HaveMatchingLine ())
		{
			for (int i = 0; i < MatchedRowLineList.Count; ++i)
			{
				int line = MatchedRowLineList[i];
				SoundController.Instance.PlayBlockBreakingSound();
				for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; ++col)
				{
					blockTileList[line, col].IsFillBlock = false;
					blockTileList[line, col].MarkAsNormal();
					yield return new WaitForSeconds(0.01f);
				}
				// The popup appears at the middle column of the cleared row.
				GamePlayController.Instance.IncreaseScore(20, blockTileList[line, GameConstant.BLOCK_MATRIX_MAX_COL / 2].transform.position);
				yield return new WaitForSeconds(0.05f);
			}
			
			for (int i = 0; i < MatchedColLineList.Count; ++i)
			{
				int col = MatchedColLineList[i];
				SoundController.Instance.PlayBlockBreakingSound();
				for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; ++row)
				{
					blockTileList[row, col].IsFillBlock = false;
					blockTileList[row, col].MarkAsNormal();
					yield return new WaitForSeconds(0.01f);
				}
				GamePlayController.Instance.IncreaseScore(20, blockTileList[GameConstant.BLOCK_MATRIX_MAX_ROW / 2, col].transform.position);
				yield return new WaitForSeconds(0.05f);
			}
			
		}
		
		yield return null;
	}
	
	
	//==========================================================
	//           Block Grid Movement
	//==========================================================
	public void UndoMove(ShapItemController shapeItem)
	{
		List<BlockTileController> blockList = GetMathingBlockListFromShape(shapeItem);
		foreach (BlockTileController blockTile in blockList)
		{
			blockTile.IsFillBlock = false;
			blockTile.MarkAsNormal();
		}
	}


	/// <summary>
	/// Returns false as soon as any remaining shape fits somewhere. An empty list returns true,
	/// which the caller avoids by checking the count first.
	/// </summary>
	public bool IsGameEnd(List<ShapItemController> remainShapeList)
	{
		foreach (ShapItemController shapeItem in remainShapeList)
		{
			if (FindPossiblePos (shapeItem))
			{
				return false;
			}
		}
		
		return true;
	}
	
	
	//==========================================================
	//           Inner Functions
	//==========================================================
	
	private void ConstructBlockList()
	{
		for (int row = 0; row < GameConstant.BLOCK_MATRIX_MAX_ROW; ++row)
		{
			for (int col = 0; col < GameConstant.BLOCK_MATRIX_MAX_COL; ++col)
			{
				blockTileList[row, col] = GetTileBlock(row, col);
			}
		}
	}
	
	private bool IsValidIndex(int row, int col)
	{
		if (row >= 0 && col >= 0 && row < GameConstant.BLOCK_MATRIX_MAX_ROW && col < GameConstant.BLOCK_MATRIX_MAX_COL)
		{
			return true;
		}
		else 
			return false;
	}
	
	/// <summary>
	/// A missing tile counts as filled, so a lookup with no tile reports it as occupied.
	/// </summary>
	private bool IsFillBlock(int row, int col)
	{
		BlockTileController blockTile = blockTileList[row, col];
		if (blockTile == null)
			return true;
		
		return blockTile.IsFillBlock;
	}
	
	// Return the block tile on the current scene with row-col index
	// This is not the GameBlock but BlockTile
	// The index of BlockTile and Block have no relationship.
	// If the current game block is (0, 0) value (left top), it means the block Tile (0, 0)
	private BlockTileController GetTileBlock(int row, int col)
	{
		if (row >= 0 && col >= 0 && row < GameConstant.BLOCK_MATRIX_MAX_ROW && col < GameConstant.BLOCK_MATRIX_MAX_COL)
		{
			string BlockLineObjectName = "BlockLineGrid" + (row + 1).ToString();
			Transform BlockLineObject = transform.Find(BlockLineObjectName);
			
			string BlockObjectName = "BlockSprite" + (col + 1).ToString();
			Transform BlockObject = BlockLineObject.Find(BlockObjectName);
			
			return BlockObject.GetComponent<BlockTileController>();
		}
		else
			return null;
	}
	
	private Vector2 GetBlockPosFromPosition(Vector3 position, Vector3 localPos)
	{
		Vector2 blockPos = new Vector2();
		
		// Converts to the board's local space, then subtracts the tile's offset inside its shape.
		// The result is where the shape's (0, 0) cell sits, and it is rounded to whole cells.
		Vector3 currentPos = transform.InverseTransformPoint(position);
		currentPos -= localPos;
		// Rows grow downward, so y is negated. Example: a local point at 2.4 block widths across
		// and 3.6 block heights down gives row 4 and column 2.
		int row = (int)Mathf.Round( - currentPos.y / GameConstant.BLOCK_HEIGHT);
		int col = (int)Mathf.Round (currentPos.x / GameConstant.BLOCK_WIDTH);
		
		// The row is stored in x and the column in y, the reverse of screen axes; callers read
		// them back the same way.
		blockPos.x = row;
		blockPos.y = col;
		
		return blockPos;
	}

	/// <summary>
	/// Tries each anchor in the loop range and stops at the first one CheckPlaceable accepts.
	/// </summary>
	private bool FindPossiblePos(ShapItemController shapeItem)
	{
		for (int row = 0; row < GameConstant.BLOCK_WIDTH; ++row)
		{
			for (int col = 0; col < GameConstant.BLOCK_HEIGHT; ++col)
			{
				if (CheckPlaceable (shapeItem, row, col))
					return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Treats (row, col) as the top-left of the shape's square footprint. Any shape tile that lands
	/// off the board or on a filled cell rejects the anchor; empty footprint cells are ignored.
	/// </summary>
	private bool CheckPlaceable(ShapItemController shapeItem, int row, int col)
	{
		for (int i = 0; i < GameConstant.SHAPE_MAX_SIZE; ++i)
		{
			for (int j = 0; j < GameConstant.SHAPE_MAX_SIZE; ++j)
			{
				int newRow = row + i;
				int newCol = col + j;
				if (shapeItem.IsExistTile(i, j))
				{
					if (IsValidIndex(newRow, newCol))
					{
						if (blockTileList[newRow, newCol].IsFillBlock)
						{
							return false;
						}
					}
					else
						return false;
				}
			}
		}
		
		return true;
	}

	// This is the list of children of Grid Board that each locally overlapped with child of shapeItem
	// Must start with the first tile in the shapeItem
	// When we call this function, we think that the GameObecjt in shapeItem matches the Grid of blockboard with ROW-COL value
	private List<BlockTileController> GetMathingBlockListFromShape(ShapItemController shapeItem)
	{
		// This local list hides the field of the same name, hence the explicit this. on the field
		// below.
		List<BlockTileController> blockTileList = new List<BlockTileController>();
		
		GameObject firstObject = shapeItem.GetFirstTile();
		Vector2 blockPos = GetBlockPosFromPosition(firstObject.transform.position, firstObject.transform.localPosition);
		int row = (int)blockPos.x;
		int col = (int)blockPos.y;
		for (int i = 0; i < GameConstant.SHAPE_MAX_SIZE; ++i)
		{
			for (int j = 0; j < GameConstant.SHAPE_MAX_SIZE; ++j)
			{
				int newRow = row + i;
				int newCol = col + j;
				if (shapeItem.IsExistTile(i, j) && IsValidIndex(newRow, newCol))
				{
					// Placing the footprint at the first tile's cell assumes the first tile is the
					// shape's (0, 0) cell.
					blockTileList.Add(this.blockTileList[newRow, newCol]);
				}
			}
		}
		
		return blockTileList;
	}
}
