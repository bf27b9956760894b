/*
 * Steps a UISprite through the atlas sprites whose names start with a prefix, sorted by name, at a
 * fixed frame rate. Playback covers the index range from start to end. It runs forward when start
 * is not greater than end and backward otherwise; 0 and 0 mean the whole list. Update advances one
 * frame once enough time has built up. At the end of each pass the index returns to the start and
 * the callback runs, and a non-looping play stops and can hide the object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Sprite animation controller is able to play time-based animations where each frame is named using the specified prefix.
/// </summary>
public class iG_UISpriteAnimation : MonoBehaviour
{
	public delegate void cbFunc();
	public cbFunc m_callback;

	public int m_iStartIndex = 0;
	public int m_iEndIndex = 0;							//播最多張數，為0時就播全檔	搭配Mix動畫用
	public bool m_bHideWhenEnd = false;					//在動畫播完時，執行hide的動作，預設沒執行

	protected UISprite mSprite;
	protected float mDelta = 0f;
	public int m_FPS = 30;
	public string m_Prefix = string.Empty;
	public bool m_Loop = true;
	public bool m_Snap = true;							//勿動，動畫播放時會模糊
	public bool m_bIgnoreTimeScale = true;

	protected bool mActive = true;
	protected List<string> mSpriteNames = new List<string>();

	protected int mIndex = 0;
	public int CurrentFrame{
		get{ return mIndex;}
		set{ mIndex = value; }
	}
	
	/// <summary>
	/// Convenience function to get the sprite we're animating.
	/// </summary>
	
	public UISprite sprite { get { if (mSprite == null) mSprite = GetComponent<UISprite>(); return mSprite; } }
	
	/// <summary>
	/// Atlas used by the sprite.
	/// </summary>
	
	public UIAtlas atlas
	{
		get
		{
			return sprite.atlas;
		}
		set
		{
			sprite.atlas = value;
			RebuildSpriteList();
		}
	}
	
	/// <summary>
	/// Number of frames in the animation.
	/// </summary>
	
	public int frames { get { 
			// Both bounds at 0 mean the whole list, and the end is set to the last index here.
			// Examples: 8 sprites give end 7 and 8 frames; start 5 with end 2 gives 4 frames.
			if(m_iStartIndex == 0 && m_iEndIndex == 0){
				m_iEndIndex = mSpriteNames.Count - 1;
			}
			return Math.Abs(m_iEndIndex - m_iStartIndex) + 1; 
			
		} 
	}
	
	/// <summary>
	/// Frames per second.
	/// </summary>
	
	public int framesPerSecond { get { return m_FPS; } set { m_FPS = value; } }

	/// <summary>
	/// String prefix used to filter sprites.
	/// </summary>
	
	public string namePrefix
	{
		get
		{
			return m_Prefix;
		}
		set
		{
			if (m_Prefix != value)
			{
				m_Prefix = value;
				m_iStartIndex = 0;
				m_iEndIndex = 0;
				RebuildSpriteList();
			}
		}
	}
	
	/// <summary>
	/// Whether the sprite animation will loop.
	/// </summary>
	
	public bool loop { get { return m_Loop; } set { m_Loop = value; } }

	public cbFunc callWhenFinished{
		get{ return m_callback;}
		set{ m_callback = value;}
	}

	public bool isPlaying {get{ return mActive; }}

	/// <summary>
	/// Rebuild the sprite list first thing.
	/// </summary>
	
	protected virtual void Awake () 
	{
		RebuildSpriteList();
	}
	
	/// <summary>
	/// Advance the sprite animation process.
	/// </summary>
	
	protected virtual void Update ()
	{
		// Nothing advances with fewer than two frames or a zero frame rate.
		if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && m_FPS > 0f)
		{
			mDelta += m_bIgnoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
			float rate = 1f / m_FPS;


			if (rate < mDelta)
			{
				// Only one frame's time is taken off per Update, so any leftover time carries over
				// to later calls.
				mDelta = (rate > 0f) ? mDelta - rate : 0f;
				
				if(m_iStartIndex < 0){ m_iStartIndex = 0; }
				if(m_iEndIndex < 0){ m_iEndIndex = 0; }
				if(m_iStartIndex == 0 && m_iEndIndex == 0){
					m_iEndIndex = mSpriteNames.Count - 1;
				}
				
				if(m_iStartIndex <= m_iEndIndex){
					// Example: 12 sprites, range 0 to 11. Index 11 steps to 12, which ends the
					// pass and returns the index to 0. Playing backward from 5 to 2, index 2 steps
					// to 1 and returns to 5.
					if(++mIndex > m_iEndIndex){
						whenPlayEnd();
					}

				}else{
					if((--mIndex) < m_iEndIndex){
						whenPlayEnd();
					}
				}
				
				if (mActive)
				{
					mSprite.spriteName = mSpriteNames[mIndex];
					
					if (m_Snap)
					{
						mSprite.MakePixelPerfect();
					}
				}
			}
		}
	}

	private void whenPlayEnd(){
		mIndex = m_iStartIndex;
		// A looping animation stays active. The callback below runs at the end of every pass,
		// looping or not.
		mActive = m_Loop;
		if(!mActive)
		{
			enabled = false;
			if(m_bHideWhenEnd){
				gameObject.SetActive(false);
			}
			if (m_Snap)
			{
				mSprite.MakePixelPerfect();
			}
		}
		
		if(m_callback != null){
			m_callback();
		}
		
	}
	
	/// <summary>
	/// Rebuild the sprite list after changing the sprite name.
	/// </summary>
	
	public void RebuildSpriteList ()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		
		if (mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> sprites = mSprite.atlas.spriteList;

			
			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];
				
				if (string.IsNullOrEmpty(m_Prefix) || sprite.name.StartsWith(m_Prefix))
				{
					mSpriteNames.Add(sprite.name);
				}
			}
			
			mSpriteNames.Sort();
			
		}
	}

	public void Play(cbFunc callback = null){
		m_callback = callback;
		mActive = true;
	}

	public void Play(bool bLoop = false, cbFunc callback = null){
		m_Loop = bLoop;
		m_callback = callback;
		mActive = true;
	}

	public void Pause(){
		mActive = false;
	}

	public void ResetToBeginning(bool bClearCb = false){
		// Also marks the animation active, so a paused animation resumes in its next enabled
		// Update.
		mIndex = m_iStartIndex;
		if(bClearCb){
			m_callback = null;
		}
		if (mSprite != null && mSpriteNames.Count > 0)
		{
			mSprite.spriteName = mSpriteNames[mIndex];
			
			if (m_Snap)
			{
				mSprite.MakePixelPerfect();
			}
		}
		mActive = true;
	}

	public void Reset(){
		ResetToBeginning(false);
	}

	public void PlayFromTo(int start, int end, bool bLoop = false, cbFunc callback = null){

		if(mSpriteNames.Count == 0){
			RebuildSpriteList();
		}

		// Only the end is clamped, to the last index.
		if(end >= mSpriteNames.Count){
			end = mSpriteNames.Count - 1;
		}

		m_iStartIndex = start;
		m_iEndIndex = end;
		mIndex = start;

		Play(bLoop, callback);
	}

	public void ChangeSprite(int index){
		// Clamps into the list: with 12 sprites, 20 shows sprite 11 and -3 shows sprite 0.
		if(index >= mSpriteNames.Count){
			index = mSpriteNames.Count-1;
		}
		if(index < 0){
			index = 0;
		}
		mSprite.spriteName = mSpriteNames[index];
		if (m_Snap)
		{
			mSprite.MakePixelPerfect();
		}
	}

	public void ChangeSprite(string name){
		// The name is not checked against the prefixed frame list.
		mSprite.spriteName = name;
		if (m_Snap)
		{
			mSprite.MakePixelPerfect();
		}
	}
}
