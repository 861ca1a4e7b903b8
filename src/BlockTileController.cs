/*
 * Wraps one board cell: its sprite colour and a fill flag, plus a serialisable snapshot of both
 * used by the save file. Colour alone shows preview, empty or placed states; only MarkAsPlaced and
 * direct assignment change the flag.
 */
using UnityEngine;

public class BlockTileController : MonoBehaviour {

	[System.Serializable]
	public class BlockData
	{
		public bool IsFillBlock;
		public float r, g, b;
		
		public BlockData ()
		{
		}
		
		public BlockData (BlockTileController tileController)
		{
			IsFillBlock = tileController.IsFillBlock;
			TileColor = tileController.TileColor;
		}
		
		public Color TileColor
		{
			get {
				return new Color(r, g, b, 1);
			}
			set {
				r = value.r;
				g = value.g;
				b = value.b;
			}
		}
	}
	
	//true if the block of a specific color placed in the block.
	private bool _isFillBlock = false;
	private UISprite _blcokSpriteObject = null;
	
	/// <summary>
	/// Looks up the sprite on first use and caches it.
	/// </summary>
	private UISprite BlcokSpriteObject
	{
		get {
			if (_blcokSpriteObject == null)
			{
				_blcokSpriteObject = transform.GetComponent<UISprite>();
			}
			return _blcokSpriteObject;
		}
	}
	
	public bool IsFillBlock
	{
		get {
			return _isFillBlock;
		}
		set {
			_isFillBlock = value;
		}
	}
	
	public Color TileColor
	{
		get {
			return BlcokSpriteObject.color;
		}
		set {
			BlcokSpriteObject.color = value;
		}
	}
	
	public void MarkAsPlacing(bool canPlace)
	{
		if (canPlace)
		{
			TileColor = GameConstant.BLOCK_MARK_COLOR_CANPLACEING;
		}
		else
		{
			TileColor = GameConstant.BLOCK_MARK_COLOR_CANNOTPLACEING;
		}
	}
	
	/// <summary>
	/// The colour follows the day or night setting. The fill flag is left alone, so callers clear
	/// it themselves.
	/// </summary>
	public void MarkAsNormal()
	{
		if (GameSetting.DayNightStatus) {
			TileColor = GameConstant.BLOCK_MARK_COLOR_NORMAL_DAY;
		} else {
			TileColor = GameConstant.BLOCK_MARK_COLOR_NORMAL_NIGHT;
		}
	}
	
	/// <summary>
	/// The only method here that sets the fill flag.
	/// </summary>
	public void MarkAsPlaced(Color placedColor)
	{
		TileColor = placedColor;
		_isFillBlock = true;
	}
	
}
