// Stand-in for the NGUI UI kit: the widgets, drag and drop item, event delegates, popup list and
// localization that the scripts use, with only the members they call (UIButton.onClick besides,
// so a tap reaches a handler). Plain working code written for this project, not NGUI's.
using System.Collections.Generic;
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = Color.white;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
	public List<EventDelegate> onClick = new List<EventDelegate> ();

	void OnClick ()
	{
		EventDelegate.Execute (onClick);
	}
}

public class EventDelegate
{
	public delegate void Callback ();

	readonly MonoBehaviour target;
	readonly string methodName;
	readonly Callback callback;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public EventDelegate (Callback callback)
	{
		this.callback = callback;
	}

	public void Execute ()
	{
		if (callback != null)
			callback ();
		else
			target.GetType ().GetMethod (methodName).Invoke (target, null);
	}

	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray ())
			d.Execute ();
	}

	public static void Add (List<EventDelegate> list, Callback callback)
	{
		list.Add (new EventDelegate (callback));
	}
}

public class UIPopupList : MonoBehaviour
{
	/// <summary>The list whose onChange is running.</summary>
	public static UIPopupList current;
	public List<string> items = new List<string> ();
	public List<EventDelegate> onChange = new List<EventDelegate> ();
	string selected;

	public string value {
		get { return selected; }
		set {
			if (selected == value)
				return;
			selected = value;
			UIPopupList previous = current;
			current = this;
			EventDelegate.Execute (onChange);
			current = previous;
		}
	}
}

public static class Localization
{
	public static string[] knownLanguages = { "English" };
	public static string language = "English";
}

/// <summary>
/// An OnDrag(delta) message starts a drag on the first one and moves the item by delta in its
/// parent's units; OnPress(false) ends the drag.
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
	bool dragging;

	protected virtual void Start ()
	{
	}

	protected virtual void Update ()
	{
	}

	protected virtual void OnPress (bool isPressed)
	{
		if (!isPressed && dragging) {
			dragging = false;
			OnDragEnd ();
			OnDragDropRelease (null);
		}
	}

	void OnDrag (Vector2 delta)
	{
		if (!dragging) {
			dragging = true;
			OnDragStart ();
		}
		OnDragDropMove (delta);
	}

	protected virtual void OnDragStart ()
	{
	}

	protected virtual void OnDragDropMove (Vector2 delta)
	{
		transform.localPosition = transform.localPosition + delta;
	}

	protected virtual void OnDragDropRelease (GameObject surface)
	{
	}

	protected virtual void OnDragEnd ()
	{
	}
}
