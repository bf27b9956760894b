using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// NGUI-style sprite frame player. It walks mSpriteNames between m_iStartIndex and m_iEndIndex at
/// m_FPS, fires m_spFrameCallback once per pass when the special frame is reached, and fires
/// m_callback at every pass end.
/// </summary>
public class AmazonStar_UISpriteAnimation : MonoBehaviour
{
    public delegate void cbFunc();
    public delegate void cbFunc1(int a = 0);

    //播到指定帧的回调
    public delegate void cbFunc2(AmazonStar_UISpriteAnimation spriteAnime);

    /// <summary>
    /// 是否在启动时播放
    /// </summary>
    public bool m_PlayOnStart = false;
    /// <summary>
    /// FPS 影片撥放速度
    /// </summary>
    public int m_FPS = 30;

    /// <summary>
    /// 动画开始时的名称prefix
    /// </summary>
    public string m_Prefix = "";


    /// <summary>
    /// 循环播放
    /// </summary>
    public bool m_Loop = true;
    /// <summary>
    /// sprite图是否snap
    /// </summary>
    public bool m_Snap = true;
    public bool m_bIgnoreTimeScale = true;

    /// <summary>
    /// 开始播放的帧数
    /// </summary>
    public int m_iStartIndex = 0;
    /// <summary>
    /// 结束播放的帧数
    /// </summary>
    public int m_iEndIndex = 0;

    /// <summary>
    /// 播放结束后都使该GameObject.SetActive(false);
    /// </summary>
    public bool m_bHideWhenEnd = false;



    /// <summary>
    /// 播放帧数 每多少帧 停留
    /// </summary> 
    public int m_skipFrame = 0;

    protected UISprite mSprite;
    protected float mDelta = 0f;
    protected int mIndex = 0;
    protected int mLoopTime = 0;
    protected int mLoopTimeNow = 0;
    protected bool mAlreadySp = false;

    /// <summary>
    /// Collected sprite names. Sprites on the atlas must be prefixed with the set name for this to work!
    /// </summary>
    protected List<string> mSpriteNames = new List<string>();

    protected bool mActive = false;

    protected int mSpFrame = -1;
    /// <summary>
    /// 回调函数 无参数
    /// </summary>
    public cbFunc m_callback = null;
    /// <summary>
    /// 回调函数 播到指定帧时 有参数
    /// </summary>
    public cbFunc2 m_spFrameCallback = null;


    #region 属性

    public int m_LoopTime
    {
        get { return mLoopTime; }
        set { mLoopTime = value; mLoopTimeNow = value; }
    }

    public int m_iSpFrame
    {
        get { return mSpFrame; }
        set { mSpFrame = value; }
    }

    /// <summary>
    /// Cache the sprite renderer and the material
    /// </summary>
    public UISprite sprite { get { if (mSprite == null) mSprite = GetComponent<UISprite>(); return mSprite; } }

    /// <summary>
    /// Get the atlas to work with.
    /// </summary>
    public UIAtlas atlas { get { return sprite.atlas; } set { sprite.atlas = value; RebuildSpriteList(); } }

    /// <summary>
    /// Number of frames in the animation.
    /// </summary>
    public int frames
    {
        get
        {
            // 0/0 means the whole sprite list. For example, with 12 sprites the end becomes 11,
            // giving 12 frames. Note that reading this property writes m_iEndIndex.
            if (m_iStartIndex == 0 && m_iEndIndex == 0)
            {
                m_iEndIndex = mSpriteNames.Count - 1;
            }


            return Mathf.Abs(m_iEndIndex - m_iStartIndex) + 1;
        }
    }

    /// <summary>
    /// Animation framerate in frames per second.
    /// </summary>
    public int framesPerSecond { get { return m_FPS; } set { m_FPS = value; } }

    /// <summary>
    /// Animation prefix specifies which sprites to pick out from an atlas. For example having "Idle" prefix means that, given
    /// an atlas with "Idle0001", "Idle0002" and "Run0001" sprites, only the "Idle0001" and "Idle0002" will be used.
    /// </summary>
    public string namePrefix
    {
        get { return m_Prefix; }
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
    /// Toggle looping on or off.
    /// </summary>
    public bool loop { get { return m_Loop; } set { m_Loop = value; } }

    public cbFunc callWhenFinished { get { return m_callback; } set { m_callback = value; } }


    /// <summary>
    /// Is the animation still playing?
    /// </summary>
    public bool isPlaying { get { return mActive; } }

    #endregion 属性

    #region 定制功能

    protected virtual void Awake()
    {
        if (m_PlayOnStart) 
        {
            mActive = true;
        }
        RebuildSpriteList();
    }

    protected virtual void Update()
    {
        if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && m_FPS > 0)
        {
            if (m_skipFrame < 0)
            {
                m_skipFrame = 0;
            }

            mDelta += m_bIgnoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
            float rate = 1f / m_FPS;

            if (rate < mDelta)
            {
                // Only one frame advances per Update, even after a long stall; any leftover delta
                // carries over.
                mDelta = (rate > 0f) ? mDelta - rate : 0f;

                if (m_iStartIndex < 0)
                {
                    m_iStartIndex = 0;
                }
                if (m_iEndIndex < 0)
                {
                    m_iEndIndex = 0;
                }

                if (m_iStartIndex == 0 && m_iEndIndex == 0)
                {
                    m_iEndIndex = mSpriteNames.Count - 1;
                }

                // When start > end, playback runs backwards. That end check subtracts m_skipFrame
                // again, so it ends one skip early compared with the forward direction.
                if (m_iStartIndex <= m_iEndIndex)
                {
                    mIndex++;
                    mIndex += m_skipFrame;

                    if (mIndex >= mSpFrame && mSpFrame != -1)
                    {
                        if (!mAlreadySp)
                        {
                            // mAlreadySp keeps the special frame callback to once per pass;
                            // whenPlayEnd clears it.
                            mAlreadySp = true;
                            if (m_spFrameCallback != null)
                            {
                                m_spFrameCallback(this);
                            }
                        }
                    }

                    if (mIndex > m_iEndIndex)
                    {
                        whenPlayEnd();
                    }
                }
                else
                {
                    mIndex--;
                    mIndex -= m_skipFrame;

                    if (mIndex <= mSpFrame && mSpFrame != -1)
                    {
                        if (!mAlreadySp)
                        {
                            mAlreadySp = true;
                            if (m_spFrameCallback != null)
                            {
                                m_spFrameCallback(this);
                            }
                        }
                    }

                    if (mIndex - m_skipFrame < m_iEndIndex)
                    {
                        whenPlayEnd();
                    }
                }

                // A pass that has just ended without looping leaves the last sprite in place,
                // because mIndex already points back at the start.
                if (mActive)
                {
                    mSprite.spriteName = mSpriteNames[mIndex];
                    if (m_Snap) mSprite.MakePixelPerfect();
                }
            }
        }
    }

    private void whenPlayEnd()
    {
        mIndex = m_iStartIndex;
        mActive = m_Loop;
        mAlreadySp = false;
        // loopTime 0 means no pass limit; m_Loop alone decides. For example, loopTime 2 stops
        // after the second pass even if looping is on.
        if (mLoopTime > 0)
        {
            mLoopTimeNow--;
            if (mLoopTimeNow <= 0)
            {
                mActive = false;
                // The count starts again for the next play.
                mLoopTimeNow = mLoopTime;
            }
        }

        if (!mActive)
        {
            enabled = false;



            if (m_bHideWhenEnd)
            {
                gameObject.SetActive(false);
            }

            if (m_Snap)
            {
                mSprite.MakePixelPerfect();
            }
        }

        // The end callback runs after every pass, looping or not, and the listener may replace
        // this animation's settings from inside it.
        if (m_callback != null)
        {
            m_callback();
        }
    }

    #endregion 定制功能

    #region Other 工具功能

    /// <summary>
    /// Rebuild the sprite list first.
    /// </summary>
    public void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();

        if (mSprite != null && mSprite.atlas != null)
        {

            List<UISpriteData> sprites = mSprite.atlas.spriteList;

            for (int i = 0, imax = sprites.Count; i < imax; ++i)
            {
                UISpriteData sd = sprites[i];
                if (string.IsNullOrEmpty(m_Prefix) || sd.name.StartsWith(m_Prefix))
                {
                    mSpriteNames.Add(sd.name);
                }
            }
            // Sorting by name gives the frame order, so frame numbers in sprite names need
            // fixed-width padding: 10 would sort before 2.
            mSpriteNames.Sort();
        }
    }

    public void JustPlay()
    {
        mActive = true;
        enabled = true;
    }

    /// <summary>
    /// 动画开始播放
    /// </summary>
    public void Play(cbFunc callback = null)
    {

        m_callback = callback;
        mActive = true;
        enabled = true;
    }

    /// <summary>
    /// Start playing the animation. If the animation is still playing, it will continue playing without notification.
    /// </summary>
    public void Play(bool bLoop = false, cbFunc callback = null)
    {
        m_Loop = bLoop;
        m_callback = callback;
        mActive = true;
        enabled = true;
    }



    /// <summary>
    /// 修改播放动画
    /// </summary>
    /// <param name="bLoop">是否循环</param>
    /// <param name="loopTime">循环次数</param>
    /// <param name="usedAtlas">动画使用的Sprite图片集</param>
    /// <param name="animePrefix">动作名称</param>
    /// <param name="startIndex">动画开始播放的帧</param>
    /// <param name="endIndex">动画结束帧</param>
    /// <param name="spFrame">指定帧</param>
    /// <param name="frameToBecome">当前帧数</param>
    /// <param name="skipFrame">跳帧</param>
    /// <param name="spCallBack">指定帧时的回调</param>
    /// <param name="endCallback">结束时的回调</param>
    public void ChangePlayInfo(
        bool bLoop = false,                                         //循环
        int loopTime = 0,                                           //循环次数
        UIAtlas usedAtlas = null,                                   //动画使用的Sprite图片集
        string animePrefix = "",                                    //动作名称
        int startIndex = 0,                                         //开始的帧数
        int endIndex = 1,                                           //结束的帧数
        int spFrame = -1,                                           //指定帧
        int frameToBecome = -1,                                     //当前帧数，默认开始帧
        int skipFrame = 0,                                          //跳帧
        cbFunc2 spCallBack = null,                                  //指定帧的回调
        cbFunc endCallback = null                                   //动画结束的回调
        )
    {
        m_Loop = bLoop;
        m_LoopTime = loopTime;
        mLoopTimeNow = loopTime;

        if (usedAtlas != null)
        {
            this.gameObject.GetComponent<UISprite>().atlas = usedAtlas;
        }
        // An empty prefix keeps the previous one, unlike the namePrefix setter, which also resets
        // the range.
        if (animePrefix != string.Empty)
        {
            m_Prefix = animePrefix;
        }

        //指定动画起始帧与结束帧 Wild的按顺序
        m_iStartIndex = startIndex;
        m_iEndIndex = endIndex;


        // -1 keeps the current mIndex, so a caller can change sequences without jumping frames.
        if (frameToBecome != -1)
        {
            mIndex = frameToBecome;
        }

        m_skipFrame = skipFrame;

        mSpFrame = spFrame;
        m_spFrameCallback = spCallBack;
        m_callback = endCallback;
        // Rebuilt last, after the atlas and prefix are both in place.
        RebuildSpriteList();
    }

    /// <summary>
    /// Pause the animation.
    /// </summary>
    public void Pause()
    {
        mActive = false;
    }

    /// <summary>
    /// Reset the animation to the beginning.
    /// </summary>
    public void ResetToBeginning(bool bClearCb = false , bool play = true)
    {
        mIndex = m_iStartIndex;
        if (bClearCb)
        {
            m_callback = null;
        }
        // An index outside the rebuilt list would throw here, so start indices have to fit the
        // current prefix's frame count.
        if (mSprite != null && mSpriteNames.Count > 0)
        {
            mSprite.spriteName = mSpriteNames[mIndex];
            if (m_Snap) mSprite.MakePixelPerfect();
        }
        mActive = play;
        enabled = true;
    }

    /// <summary>
    /// Reset the animation to the beginning.
    /// </summary>
    public void Reset()
    {
        ResetToBeginning();
    }

    /// <summary>
    ///  Play an animation that starts at sprite start and ends up at end number (for example Run0001 to Run0007)
    ///  设定 动画 从 第 a 帧 到 第 b 帧
    /// </summary>
    public void PlayFromTo(int start, int end, bool bLoop = false, cbFunc callback = null)
    {
        if (mSpriteNames.Count == 0)
        {
            RebuildSpriteList();
        }
        if (end >= mSpriteNames.Count)
        {
            end = mSpriteNames.Count - 1;
        }

        m_iStartIndex = start;
        m_iEndIndex = end;


        mIndex = start;


        Play(bLoop, callback);
    }

    /// <summary>
    /// Change to the specified sprite by index in the sprite names list.
    /// </summary>
    public void ChangeSprite(int index)
    {
        if (index >= mSpriteNames.Count)
        {
            index = mSpriteNames.Count - 1;
        }
        if (index < 0)
        {
            index = 0;
        }
        mSprite.spriteName = mSpriteNames[index];
    }

    /// <summary>
    /// Change the sprite to one with an exact name.
    /// </summary>
    public void ChangeSprite(string name)
    {
        mSprite.spriteName = name;
    }

    #endregion 其他 工具功能
}
