// Stand-in for NGUI 3's helpers: UIGrid, UISpriteAnimation, NGUITools and RealTime.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This grid lays out only when Reposition is called, whereas NGUI's UIGrid also repositions itself
/// on Start and when repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	// Lays the children out in cells, by name, as NGUI does.
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) : new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;
	[SerializeField] protected bool mSnap = true;

	protected UISprite mSprite;
	protected float mDelta;
	protected int mIndex;
	protected bool mActive = true;
	protected List<string> mSpriteNames = new List<string>();

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }
	public bool loop { get { return mLoop; } set { mLoop = value; } }
	public bool isPlaying { get { return mActive; } }

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (!mActive || mSpriteNames.Count <= 1 || mFPS <= 0) return;
		mDelta += RealTime.deltaTime;
		float rate = 1f / mFPS;
		if (rate >= mDelta) return;
		mDelta = mDelta - rate;
		if (++mIndex >= mSpriteNames.Count)
		{
			mIndex = 0;
			mActive = mLoop;
		}
		if (mActive)
		{
			mSprite.spriteName = mSpriteNames[mIndex];
			if (mSnap) mSprite.MakePixelPerfect();
		}
	}

	// The atlas's sprites whose names start with the prefix, in name order.
	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData sd in mSprite.atlas.spriteList)
			if (string.IsNullOrEmpty(mPrefix) || sd.name.StartsWith(mPrefix)) mSpriteNames.Add(sd.name);
		// Names are sorted ordinally here, while NGUI's List.Sort() uses the default culture-aware
		// string comparer, so mixed-case names may order differently.
		mSpriteNames.Sort(string.CompareOrdinal);
	}

	public void Play() { mActive = true; }
	public void Pause() { mActive = false; }

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		if (mSprite != null && mSpriteNames.Count > 0)
		{
			mSprite.spriteName = mSpriteNames[mIndex];
			if (mSnap) mSprite.MakePixelPerfect();
		}
	}
}

public static class NGUITools
{
	// A new empty child "GameObject" at the parent's origin.
	public static GameObject AddChild(GameObject parent, bool undo)
	{
		GameObject go = new GameObject();
		Transform t = go.transform;
		// A null parent throws here, while NGUI's AddChild then leaves the new object unparented
		// at the scene root.
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	// A new child "Sprite" with the atlas's sprite, drawn above the widgets already under the parent.
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
		GameObject child = new GameObject("Sprite");
		child.transform.parent = go.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
		child.layer = go.layer;
		UISprite sprite = child.AddComponent<UISprite>();
		sprite.depth = depth + 1;
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}
}

public static class RealTime
{
	public static float time { get { return Time.unscaledTime; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
