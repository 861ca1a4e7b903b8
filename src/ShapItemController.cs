/*
 * Drives one draggable block shape: its child tile sprites become an occupancy matrix, pressing
 * lifts and enlarges the shape, and dragging asks the grid controller to highlight whether it
 * fits. On release the grid decides: if it fits, the grid marks it placed and On_ShapePlacedEvent
 * fires; otherwise the shape returns to its initial position. SetShapeInitPosition must run before
 * StartPlacing or RetriveFirstPos, since both move to that stored position.
 */
using UnityEngine;
using System;

/// <summary>
/// Logic of shape items in thoses panels
/// </summary>
public class ShapItemController : UIDragDropItem
{

	#region Inner Class

	/// <summary>
	/// Serializable record of a shape's prefab index and whether it sits on the undo stack.
	/// </summary>
	[Serializable]
	public class ShapeItemData
	{
		public  int ShapePrefabIndex;
		public  bool isInStack;
		
		public ShapeItemData(){}
	}
	#endregion

	#region Public Members 

	private Vector3   InitShapePos;
	public int       ShapeTileCount;
		
	public delegate void ShapePlacedEvent(ShapItemController shapItemController);
	public ShapePlacedEvent On_ShapePlacedEvent;

	public enum ShapeStatus{normal, pressed, placed};
	public ShapeStatus ShapeStatusValue;

	#endregion

	#region Private Members 
	GameObject   firstTileObject;
	private  int shapePrefabIndex;
	/// <summary>
	/// 1 where a tile sprite exists at [row, col], 0 otherwise; filled once in Start.
	/// </summary>
	private  int[,] TileMatrix = new int[GameConstant.SHAPE_MAX_SIZE, GameConstant.SHAPE_MAX_SIZE];

	#endregion

	#region Monobehaviour Event Handler
	void OnEnable()
	{
		AdmobAdAgent.OnReceiveAdInterstitial += AdmobAdAgent_OnReceiveAdInterstitial;
	}
	void OnDisable()
	{
		AdmobAdAgent.OnReceiveAdInterstitial -= AdmobAdAgent_OnReceiveAdInterstitial;
	}
	protected override void Start()
	{
		base.Start();
		ConstructTileMatrix();
		
		ShapeStatusValue = ShapeStatus.normal;
	}
	
	/// <summary>
	/// If an interstitial ad arrives while a shape is held, the press is released so placement or
	/// return still happens.
	/// </summary>
	private void AdmobAdAgent_OnReceiveAdInterstitial()
	{
		if(ShapeStatusValue == ShapeStatus.pressed)
		{
			OnPress(false);
		}
	}
	protected override void Update()
	{
		// Disabling the collider while the game is ended or paused stops presses and drags
		// reaching this shape.
		if(GamePlayController.Instance.IsGameEnd || GamePlayController.Instance.IsGamePaused)
		{
			this.collider.enabled = false;
		}
		else
		{
			this.collider.enabled = true;
		}
		
		base.Update();
	}

	protected virtual void OnPress(bool isPressed)
	{
		base.OnPress (isPressed);

		if (isPressed)
		{
			Vector3 pos = transform.localPosition;
			pos.y += GameConstant.SHAPE_TOUCH_MOVE_HEIGHT;
			transform.localPosition = pos;
			// The held shape is drawn at 1.5 times its size; both release branches set the scale
			// back.
			transform.localScale = Vector3.one * 1.5f;
			ShapeStatusValue = ShapeStatus.pressed;
		}
		else
		{
			// Clears the highlight left by the last drag move before the final placement check.
			GamePlayController.Instance.GameBlockGridController.MarkAsNormal();

			bool isPlacePossible = GamePlayController.Instance.GameBlockGridController.CanPlaceShape(this);
			if(isPlacePossible == false)
			{
				RetriveFirstPos();
				transform.localScale = Vector3.one * GameConstant.SHAPE_NORMAL_SCALE;
				ShapeStatusValue = ShapeStatus.normal;
			}
			else
			{
				SoundController.Instance.PlayBlockPlaingSound();
				GamePlayController.Instance.GameBlockGridController.MarkBlockAsPlaced(this);

				if(On_ShapePlacedEvent != null)
					On_ShapePlacedEvent(this);

				ShapeStatusValue = ShapeStatus.placed;
			}
		}
	}
	protected override void OnDragStart()
	{
		base.OnDragStart();
	}

	protected override void OnDragDropMove (Vector2 delta)
	{
		base.OnDragDropMove(delta);

		// Each move resets the grid highlight, then redraws it for the current position with the
		// fit result.
		GamePlayController.Instance.GameBlockGridController.MarkAsNormal();
		bool isPlacePossible = GamePlayController.Instance.GameBlockGridController.CanPlaceShape(this);
		GamePlayController.Instance.GameBlockGridController.MarkBlockAsPlacig(this, isPlacePossible);
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		base.OnDragDropRelease(surface);

		Debug.Log("OnDragDropRelease - " + surface);
	}

	protected override void OnDragEnd()
	{
		base.OnDragEnd();

	}

    #endregion

	#region Utility Methods

	private void ConstructTileMatrix()
	{
		for(int row = 0; row < GameConstant.SHAPE_MAX_SIZE; row++)
		{
			for(int col = 0; col < GameConstant.SHAPE_MAX_SIZE; col++)
			{
				// Children are named in row-major order from 1, so with a size of 5, row 1 col 2
				// looks for TileSprite8.
				string path = "Table/TileSprite" + (row * GameConstant.SHAPE_MAX_SIZE + col + 1).ToString();

				Transform tileTransform = transform.Find(path);
				if(tileTransform == null)
				{
					TileMatrix[row, col] = 0;
				}
				else
				{
					// The first tile found in row-major order becomes the reference tile returned
					// by GetFirstTile.
					if(firstTileObject == null)
						firstTileObject = tileTransform.gameObject;
					TileMatrix[row, col] = 1;
					// Counts existing tiles; the placement score uses twice this count.
					ShapeTileCount++;
				}
			}
		}
	}

	public void SetShapeInitPosition(Vector3 initPos)
	{
		InitShapePos = initPos;
	}

	public void StartPlacing()
	{
		// Slides the shape linearly over 0.6 seconds to its stored local start position.
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", InitShapePos, 
			"islocal", true,
			"time", 0.6f, "easetype", "linear"));
	}

	public GameObject GetFirstTile()
	{
		return firstTileObject;
	}

	/// <summary>
	/// row and col must each lie in 0 to SHAPE_MAX_SIZE-1, or the array access throws.
	/// </summary>
	public bool IsExistTile(int row, int col)
	{
		if(TileMatrix[row, col] == 0)
		{
			return false;
		}
		else{
			return true;
		}
	}

	public int GetShapeTileCount()
	{
		return ShapeTileCount;
	}

	public void RetriveFirstPos()
	{
		// Plays the failed-placement sound on every call, including restores that follow a load or
		// undo.
		SoundController.Instance.PlayBlockPlaingFailedSound();
		transform.localPosition = InitShapePos;
		transform.localScale = Vector3.one * GameConstant.SHAPE_NORMAL_SCALE;
		ShapeStatusValue = ShapeStatus.normal;
	}

	public void SetShapeColor(Color shapeColor)
	{
		UISprite[] spriteChildren = transform.GetComponentsInChildren<UISprite>();
		foreach(UISprite child in spriteChildren)
		{
			child.color = shapeColor;
		}
	}

	public void SetShapePrefabIndex(int prefabIndex)
	{
		shapePrefabIndex = prefabIndex;
	}

	public ShapeItemData GetShapeItemData()
	{
		ShapeItemData ShapeItemDataValue = new ShapeItemData();
		ShapeItemDataValue.ShapePrefabIndex = shapePrefabIndex;
		// Always false here; the caller sets it if the shape is on its undo stack.
		ShapeItemDataValue.isInStack = false;
		return ShapeItemDataValue;
	}


	#endregion
}
