using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// Logic of whole shape panel on the bottom
/// </summary>
public class ShapeItemPanelController : MonoBehaviour
{
	#region Private Members
	private GameObject ShapeObject1;
	private GameObject ShapeObject2;
	private GameObject ShapeObject3;

	private int PrevRemainShapeCount;
	private int RemainShapeCount;

	/// <summary>
	/// Placed shapes are hidden rather than destroyed and kept here, newest last, so they can be
	/// undone; dealing a new set destroys them.
	/// </summary>
	List<ShapItemController> UndoStack = new List<ShapItemController>();
	#endregion

	#region Monobehaviour Event Handler
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{

	}
	#endregion

	#region Utility Methods
	/// <summary>
	/// Selects the random colors.
	/// </summary>
	/// <returns>Always all different colors, so never count over than 8</returns>
	/// <param name="count">Count.</param>
	private List<Color>SelectRandomColors(int count)
	{
		// Draws without replacement from the palette's 8 colours, so count must not exceed 8 and the
		// results are all different.
		List<int> IndexCandiates = new List<int>();
		List<Color> ResultValue = new List<Color>();

		for(int i =0; i < GameConstant.SHAPE_TILE_COLORS.Length; i++)
		{
			IndexCandiates.Add(i);
		}
		for(int i = 0; i<count; i++)
		{
			int targetIndex = UnityEngine.Random.Range(0, IndexCandiates.Count);
			ResultValue.Add(GameConstant.SHAPE_TILE_COLORS[IndexCandiates[targetIndex]]);
			IndexCandiates.RemoveAt(targetIndex);
		}

		return ResultValue;
	}

	
	/// <summary>
	/// Places the new shapes.
	/// </summary>
	public void PlaceNewShapes()
	{
		SoundController.Instance.PlayBlockCommingSound();

		// Destroy objects if it was on stack
		foreach(ShapItemController shapeItem in UndoStack)
		{
			// Placed shapes were only hidden, so they are destroyed before the next set is dealt.
			Destroy(shapeItem.gameObject);
		}
		UndoStack.Clear();

		// Create New Objects
		ShapeObject1 = CreateShapeObject(0);
		ShapeObject2 = CreateShapeObject(1);
		ShapeObject3 = CreateShapeObject(2);

		// Set Random Colo
		List<Color> randomColors = SelectRandomColors(3);
		ShapeObject1.GetComponent<ShapItemController>().SetShapeColor(randomColors[0]);
		ShapeObject2.GetComponent<ShapItemController>().SetShapeColor(randomColors[1]);
		ShapeObject3.GetComponent<ShapItemController>().SetShapeColor(randomColors[2]);

		// Animation for placing
		ShapeObject1.GetComponent<ShapItemController>().StartPlacing();
		ShapeObject2.GetComponent<ShapItemController>().StartPlacing();
		ShapeObject3.GetComponent<ShapItemController>().StartPlacing();

		// Set Count
		RemainShapeCount = 3;
		PrevRemainShapeCount = 3;
	}

	/// <summary>
	/// Places a new shape but horizontal, It's for tutorial
	/// </summary>
	public ShapItemController PlaceHorizontalTutorialShape()
	{
		// The tutorial shape uses the middle slot with a fixed prefab index and still registers
		// the placed handler.
		ShapeObject1 = CreateShapeObject(1, 3);

		// Set Random Colo
		List<Color> randomColors = SelectRandomColors(1);
		ShapeObject1.GetComponent<ShapItemController>().SetShapeColor(randomColors[0]);
		
		// Animation for placing
		ShapeObject1.GetComponent<ShapItemController>().StartPlacing();

		return ShapeObject1.GetComponent<ShapItemController>();
	}

	/// <summary>
	/// Places a new shape but vertical, It's for tutorial
	/// </summary>
	public ShapItemController PlaceVerticalTutorialShape()
	{
		ShapeObject1 = CreateShapeObject(1, 4);

		// Set Random Colo
		List<Color> randomColors = SelectRandomColors(1);
		ShapeObject1.GetComponent<ShapItemController>().SetShapeColor(randomColors[0]);
		
		// Animation for placing
		ShapeObject1.GetComponent<ShapItemController>().StartPlacing();
		
		return ShapeObject1.GetComponent<ShapItemController>();
	}

	
	/// <summary>
	/// Determines whether this instance is done taking shape.
	/// </summary>
	/// <returns><c>true</c> if this instance is done taking shape; otherwise, <c>false</c>.</returns>
	public bool IsDoneTakingShape()
	{
		if(RemainShapeCount == 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Gets the last shape which is in stac for undo move.
	/// </summary>
	/// <returns>The last move shape.</returns>
	public ShapItemController GetLastMoveShape()
	{
		// Returns null when there is nothing to undo.
		ShapItemController targetShape = null;

		if(UndoStack.Count > 0)
		{
			targetShape = UndoStack[UndoStack.Count-1];
		}

		return targetShape;
	}

	/// <summary>
	/// Undoes the move.
	/// </summary>
	/// <param name="shapeItem">Shape item.</param>
	public void UndoMove(ShapItemController shapeItem)
	{
		// Reverses On_ShapePlacedEvent: back to the slot, shown again, off the stack and counted
		// as remaining; the score is not taken back here.
		shapeItem.RetriveFirstPos();
		shapeItem.gameObject.SetActive(true);
		UndoStack.Remove(shapeItem);
		RemainShapeCount++;
	}

	/// <summary>
	/// Redoes the shape.
	/// </summary>
	public void RedoShape()
	{
		if(ShapeObject1)
		{
			Destroy(ShapeObject1);
		}
		if(ShapeObject2)
		{
			Destroy(ShapeObject2);
		}
		if(ShapeObject3)
		{			
			Destroy(ShapeObject3);
		}
					
		PlaceNewShapes();
	}

	/// <summary>
	/// Determines whether this instance is shape placed.
	/// </summary>
	/// <returns><c>true</c> if this instance is shape placed; otherwise, <c>false</c>.</returns>
	public bool IsShapePlaced()
	{
		// True once a shape has been placed or undone since the last SetShapeCountToSame snapshot.
		if(RemainShapeCount != PrevRemainShapeCount)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Sets the shape count to same.
	/// </summary>
	public void SetShapeCountToSame()
	{
		PrevRemainShapeCount = RemainShapeCount;
	}

	/// <summary>
	/// Gets the remain shape list.
	/// </summary>
	/// <returns>The remain shape list.</returns>
	public List<ShapItemController> GetRemainShapeList()
	{
		List<ShapItemController> remainShapeList = new List<ShapItemController>();
		
		// Shapes on the undo stack are already placed, so they are left out.
		if(ShapeObject1 != null && UndoStack.Contains(ShapeObject1.GetComponent<ShapItemController>()) == false)
		{
			remainShapeList.Add(ShapeObject1.GetComponent<ShapItemController>());
		}
		if(ShapeObject2 != null && UndoStack.Contains(ShapeObject2.GetComponent<ShapItemController>()) == false)
		{
			remainShapeList.Add(ShapeObject2.GetComponent<ShapItemController>());
		}
		if(ShapeObject3 != null && UndoStack.Contains(ShapeObject3.GetComponent<ShapItemController>()) == false)
		{
			remainShapeList.Add(ShapeObject3.GetComponent<ShapItemController>());
		}

		return remainShapeList;
	}

	/// <summary>
	/// Saves the shape list.
	/// </summary>
	public void SaveShapeList()
	{
		try {
			// File layout per slot, in slot order: a presence bool, then an Int32 prefab index and
			// an isInStack bool.
			ShapItemController.ShapeItemData[] ShapeDataArray = new ShapItemController.ShapeItemData[3];

			if(ShapeObject1)
			{
				ShapeDataArray[0] = ShapeObject1.GetComponent<ShapItemController>().GetShapeItemData();
				if(UndoStack.Contains(ShapeObject1.GetComponent<ShapItemController>()))
				{
					ShapeDataArray[0].isInStack = true;
				}
			}
			if(ShapeObject2)
			{
				ShapeDataArray[1] = ShapeObject2.GetComponent<ShapItemController>().GetShapeItemData();
				if(UndoStack.Contains(ShapeObject2.GetComponent<ShapItemController>()))
				{
					ShapeDataArray[1].isInStack = true;
				}
			}
			if(ShapeObject3)
			{			
				ShapeDataArray[2] = ShapeObject3.GetComponent<ShapItemController>().GetShapeItemData();	
				if(UndoStack.Contains(ShapeObject3.GetComponent<ShapItemController>()))
				{
					ShapeDataArray[2].isInStack = true;
				}
			}
			
			// File.Create overwrites any earlier save; errors are only logged.
			using(BinaryWriter writer = new BinaryWriter(File.Create(GameConstant.FILEPATH_SHAPELIST_DATA)))
			{
				foreach(ShapItemController.ShapeItemData shapeData in ShapeDataArray)
				{
					writer.Write(shapeData != null);
					if(shapeData != null)
					{
						writer.Write(shapeData.ShapePrefabIndex);
						writer.Write(shapeData.isInStack);
					}
				}
			}
		}
		catch(Exception e)
		{
			Debug.Log(e.Message);
		}
	}

	/// <summary>
	/// Reads the shape list.
	/// </summary>
	public void ReadShapeList()
	{
		// Stays null on any read or validation failure, so a fresh tray is dealt instead.
		ShapItemController.ShapeItemData[] ShapeDataArray = null;

		try {
			ShapItemController.ShapeItemData[] readArray = new ShapItemController.ShapeItemData[3];
			using(BinaryReader reader = new BinaryReader(File.OpenRead(GameConstant.FILEPATH_SHAPELIST_DATA)))
			{
				for(int i = 0; i < readArray.Length; i++)
				{
					if(reader.ReadBoolean())
					{
						ShapItemController.ShapeItemData shapeData = new ShapItemController.ShapeItemData();
						shapeData.ShapePrefabIndex = reader.ReadInt32();
						shapeData.isInStack = reader.ReadBoolean();
						// Rejects an index outside the prefab range before it reaches
						// Resources.Load.
						if(shapeData.ShapePrefabIndex < 0 || shapeData.ShapePrefabIndex >= GameConstant.GAME_SHAPE_COUNT)
						{
							throw new IOException("Invalid shape data");
						}
						readArray[i] = shapeData;
					}
					else
					{
						throw new IOException("Invalid shape data");
					}
				}
			}
			ShapeDataArray = readArray;
		}
		catch(Exception e)
		{
			Debug.Log(e.Message);
		}

		if(ShapeDataArray != null)
		{
			RemainShapeCount = 3;
			// Colours are not saved, so a restored tray gets new random ones.
			List<Color> randomColors = SelectRandomColors(3);
			UndoStack.Clear();
			if(ShapeObject1)
			{
				Destroy(ShapeObject1);
			}
			ShapeObject1 = CreateShapeObject(0, ShapeDataArray[0].ShapePrefabIndex);
			ShapeObject1.GetComponent<ShapItemController>().SetShapeColor(randomColors[0]);
			// Snaps straight to the slot instead of animating in.
			ShapeObject1.GetComponent<ShapItemController>().RetriveFirstPos();
			// Restored placed shapes go back on the stack in slot order, not the order in which
			// they were placed.
			if(ShapeDataArray[0].isInStack)
			{
				UndoStack.Add(ShapeObject1.GetComponent<ShapItemController>());
				ShapeObject1.SetActive(false);
				RemainShapeCount--;
			}

			if(ShapeObject2)
			{
				Destroy(ShapeObject2);
			}
			ShapeObject2 = CreateShapeObject(1, ShapeDataArray[1].ShapePrefabIndex);
			ShapeObject2.GetComponent<ShapItemController>().SetShapeColor(randomColors[1]);
			ShapeObject2.GetComponent<ShapItemController>().RetriveFirstPos();
			if(ShapeDataArray[1].isInStack)
			{
				UndoStack.Add(ShapeObject2.GetComponent<ShapItemController>());
				ShapeObject2.SetActive(false);
				RemainShapeCount--;
			}

			if(ShapeObject3)
			{			
				Destroy(ShapeObject3);
			}
			ShapeObject3 = CreateShapeObject(2, ShapeDataArray[2].ShapePrefabIndex);	
			ShapeObject3.GetComponent<ShapItemController>().SetShapeColor(randomColors[2]);
			ShapeObject3.GetComponent<ShapItemController>().RetriveFirstPos();
			if(ShapeDataArray[2].isInStack)
			{
				UndoStack.Add(ShapeObject3.GetComponent<ShapItemController>());
				ShapeObject3.SetActive(false);
				RemainShapeCount--;
			}

			// The snapshot keeps a restore from reading as a new placement.
			PrevRemainShapeCount = RemainShapeCount;
		}
		else
		{
			PlaceNewShapes();
		}

	}
	/// <summary>
	/// Creates the shape object.
	/// </summary>
	/// <returns>The shape object.</returns>
	/// <param name="index">Index.</param>
	/// <param name="ShapeIndex">Shape index : -1 mean random</param>
	private GameObject CreateShapeObject(int index, int shapeIndex = -1)
	{
		int shapePrefabIndex;
		if(shapeIndex == -1)
		{
			// Generate Random Object
			shapePrefabIndex = UnityEngine.Random.Range(0, GameConstant.GAME_SHAPE_COUNT);
			// A complex index is swapped for a simple one with chance 1/3; with 21 shapes of which
			// 6 are simple, a complex shape comes up 15/21 × 2/3 = 10/21 of the time.
			if(shapePrefabIndex > GameConstant.SIMPLE_GAME_SHAPE_COUNT-1)
			{
				if(UnityEngine.Random.Range(0,3) == 1)
				{
					shapePrefabIndex = UnityEngine.Random.Range(0, GameConstant.SIMPLE_GAME_SHAPE_COUNT);
				}
			}
		}
		else
		{
			shapePrefabIndex = shapeIndex;
		}

		// Prefab names count from one, so index 0 loads ShapItem1.
		string shapePrefabPath = "Shape/ShapItem" + (shapePrefabIndex+1).ToString();
		
		GameObject ShapePrefab = Resources.Load<GameObject>(shapePrefabPath);
		float positionY = ShapePrefab.transform.localPosition.y;

		GameObject shapeObject = Instantiate(ShapePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		shapeObject.transform.parent = transform;
		shapeObject.transform.localScale = Vector3.one * GameConstant.SHAPE_NORMAL_SCALE;
		// Starts off to the right at x 1500; StartPlacing then slides it to its slot.
		shapeObject.transform.localPosition = new Vector3(1500.0f, positionY, 0);
		
		// Slot x is -570 plus one shape width per slot index.
		Vector3 shapePosition = new Vector3(-570.0f + GameConstant.GAME_SHAPE_WIDTH * index, positionY, 0);
		shapeObject.GetComponent<ShapItemController>().SetShapeInitPosition(shapePosition);
		shapeObject.GetComponent<ShapItemController>().SetShapePrefabIndex(shapePrefabIndex);
		shapeObject.GetComponent<ShapItemController>().On_ShapePlacedEvent += On_ShapePlacedEvent;

		return shapeObject;
	}

	private void On_ShapePlacedEvent(ShapItemController shapItemController)
	{
		// Add to stack;
		UndoStack.Add(shapItemController);
		shapItemController.gameObject.SetActive(false);

		// Increase Score
		GamePlayController.Instance.IncreaseScore(2 * shapItemController.ShapeTileCount, shapItemController.transform.position + new Vector3(0.1f, 0, 0));

		RemainShapeCount--;
	}
	#endregion
}
