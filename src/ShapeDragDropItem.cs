/*
 * Drag-drop item whose release defers entirely to the base class.
 */
using UnityEngine;

public class ShapeDragDropItem : UIDragDropItem {

	protected override void OnDragDropRelease (GameObject surface)
	{
		base.OnDragDropRelease (surface);
	}
}
