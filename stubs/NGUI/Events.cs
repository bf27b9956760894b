// Stand-in for NGUI 3's events: EventDelegate, UIEventListener and UIButton. A click reaches them as NGUI's
// UICamera sends it: the messages OnPress(true), OnPress(false) and OnClick on the clicked object.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public bool oneShot;
	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public bool Execute()
	{
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			// A null entry in the list throws here, where NGUI's EventDelegate.Execute skips null
			// entries.
			EventDelegate del = list[i];
			del.Execute();
			if (i >= list.Count || list[i] != del) continue;
			if (del.oneShot) list.RemoveAt(i); else i++;
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		Set(list, del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		list.Clear();
		list.Add(del);
	}

	/// <summary>
	/// A new delegate is added even when the list already holds one for the same callback; NGUI's
	/// Add instead returns the existing one.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		if (!list.Contains(del)) list.Add(del);
	}

	public override bool Equals(object obj)
	{
		EventDelegate del = obj as EventDelegate;
		return del != null && (ReferenceEquals(del, this) || (mCallback != null && Equals(mCallback, del.mCallback)));
	}

	public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : 0; }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] string mNormalSprite;
	[SerializeField] string mHoverSprite;
	[SerializeField] string mPressedSprite;
	[SerializeField] string mDisabledSprite;
	[SerializeField] bool mDisabled;

	public string normalSprite { get { return mNormalSprite; } set { mNormalSprite = value; if (!mDisabled) SetSprite(value); } }
	/// <summary>
	/// The hover sprite is only stored: no hover message is handled, so unlike NGUI's UIButton it
	/// is never shown.
	/// </summary>
	public string hoverSprite { get { return mHoverSprite; } set { mHoverSprite = value; } }
	public string pressedSprite { get { return mPressedSprite; } set { mPressedSprite = value; } }
	public string disabledSprite { get { return mDisabledSprite; } set { mDisabledSprite = value; if (mDisabled) SetSprite(value); } }

	// As NGUI: an enabled button whose collider (where it has one) is on. Turning it off turns off the collider,
	// else the button, and shows the disabled sprite.
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return enabled && (col == null || col.enabled);
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value; else enabled = value;
			mDisabled = !value;
			SetSprite(value ? mNormalSprite : mDisabledSprite);
		}
	}

	void SetSprite(string sp)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sp)) sprite.spriteName = sp;
	}

	void OnPress(bool isPressed)
	{
		// Only the sprite changes on press; NGUI's UIButton also tweens the widget's color for
		// each state.
		if (isEnabled) SetSprite(isPressed ? mPressedSprite : mNormalSprite);
	}

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}
