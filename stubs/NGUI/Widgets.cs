// Stand-in for NGUI 3's widgets (UIRect, UIWidget, UISprite, UILabel, UITexture, UIPanel, UIRoot) and its atlas and
// font assets (UIAtlas, UISpriteData, UIFont). They keep the state that the code sets and reads; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mDepth;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	/// <summary>
	/// Any value is kept, while NGUI's UIWidget raises a width below minWidth (2 for a plain
	/// widget) to minWidth; height behaves the same way.
	/// </summary>
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	/// <summary>
	/// This is empty here, whereas NGUI's UIWidget rounds the local position and resets the scale
	/// to 1 with its sign.
	/// </summary>
	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	// Takes the sprite's own size, as NGUI does.
	public override void MakePixelPerfect()
	{
		UISpriteData sd = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sd == null) return;
		mWidth = sd.width;
		mHeight = sd.height;
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] UIFont mFont;
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingX;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public int spacingX { get { return mSpacingX; } set { mSpacingX = value; } }
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector2 mClipOffset;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
	/// <summary>
	/// This always returns the clip size, whereas NGUI's GetViewSize gives the screen size for a
	/// panel that does not clip.
	/// </summary>
	public Vector2 GetViewSize() { return new Vector2(mClipRange.z, mClipRange.w); }
}

public class UIRoot : MonoBehaviour
{
	static List<UIRoot> mList = new List<UIRoot>();

	// The enabled roots of the scene now loaded.
	public static List<UIRoot> list
	{
		get { mList.RemoveAll(r => !Host.AllObjects().Contains(r.gameObject)); return mList; }
	}

	void OnEnable() { mList.Add(this); }
	void OnDisable() { mList.Remove(this); }
}

[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int width = 100;
	public int height = 100;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UIFont : MonoBehaviour
{
}
