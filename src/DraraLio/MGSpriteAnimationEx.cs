/*
 * Plays a frame animation on a UISprite by stepping its spriteName through a sorted list of atlas
 * sprite names. Frames advance from a Call.instance per-frame callback, not from Unity's Update.
 * Play and Resume register _Update, which turns elapsed milliseconds into seconds, steps one frame
 * once a frame's time has built up, counts finished loops and fires the finish callback. Init or
 * Start must run first, because _Update and Show use the GoAdaptor that _checkInit creates.
 * Setting the name prefix rebuilds the frame list, and ResetAnimationFrames replaces it with a
 * given list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Random=UnityEngine.Random;

namespace DraraLio
{
    class MGSpriteAnimationEx : MonoBehaviour
    {

        /// <summary>
        /// Frames per second. At 0 or below, frames stop advancing.
        /// </summary>
        [SerializeField] private int m_fps = 18;
        [SerializeField] private string m_prefix = string.Empty;
        /// <summary>
        /// When true, the sprite is resized to its pixel size after each frame change.
        /// </summary>
        [SerializeField] private bool m_snap;
        private UISprite m_sprite;
        private GoAdaptor m_src;
        private bool m_active = true;
        private System.Action m_finishCb;
        private List<string> m_spriteNames = new List<string>();

        private float m_delta;			 //Used to accumulate the time delta between the game clock that changes over time
        private int m_index;             //Index of the current frame
        /// <summary>
        /// Loops still to play. At 0 or below, the animation loops forever.
        /// </summary>
        private int m_playCounts;
        private System.Action m_frameChangeCb;
        /// <summary>
        /// Multiplier on elapsed time: 2 plays twice as fast, and 0 freezes the animation.
        /// </summary>
        private float m_speedUp = 1.0f;

        public MGSpriteAnimationEx()
        {
        }

        /// <summary>
        /// Runs once, because a non-null GoAdaptor marks it done. Frames set by
        /// ResetAnimationFrames after the first call stay in place, but frames set before it are
        /// replaced by the rebuilt atlas list.
        /// </summary>
        private void _checkInit()
        {
            if(m_src != null)
            {
                return;
            }

            m_src = new GoAdaptor(gameObject);
            m_sprite = gameObject.GetComponent<UISprite>();
            RebuildSpriteList();
        }

        public void Init()
        {
            _checkInit();
        }

        void Start()
        {
            _checkInit();
        } 

        public GoAdaptor goAdaptor
        {
            get
            {
                return m_src;
            }
        }

        /// <summary>
        /// Hiding the object makes the next _Update unregister and clear the playing flag, so after
        /// showing it again, Play or Resume is needed.
        /// </summary>
        public void Show(bool beShow)
        {
            m_src.gameObject.SetActive(beShow);
        }

        public float speedUP
        {
            get
            {
                return m_speedUp;
            }
            set
            {
                m_speedUp = value;
            }
        }

        private void _Update(ICallItem item)
        {
            //在对象不活跃时将不Update
            if(!m_src.gameObject.activeSelf)
            {
                Call.instance.Remove(_Update);
                m_active = false;
                return;
            }

            if(!m_active)
            {
                // Reached on the call after the last loop, which already set m_active to false, so
                // a finished animation drops its registration here.
                Call.instance.Remove(_Update);
                return;
            }

            //Update the frame
            if (m_spriteNames.Count > 1 && Application.isPlaying && m_fps > 0)
            {
                // passTime is divided by 1000, so it is treated as milliseconds; for example, 16
                // ms at speed 1 adds 0.016 s.
                m_delta += item.passTime * m_speedUp / 1000f;

                // At the default 18 fps a frame lasts about 0.0556 s, so roughly four 16 ms ticks
                // pass per frame change.
                float rate = 1f / m_fps;
                if (rate < m_delta)
                {
                    // Only one frame is consumed per call and the remainder carries over. After a
                    // long stall the animation catches up one frame per tick instead of skipping
                    // frames.
                    m_delta = (rate > 0f) ? m_delta - rate : 0f;

                    // With counts 1 and 4 frames, the index runs 1, 2, 3. Reaching 4 drops counts
                    // to 0 and ends playback with the sprite on frame 3. With counts 2, the first
                    // wrap sets the index back to 0.
                    if (++m_index >= m_spriteNames.Count)
                    {
                        if(m_playCounts <= 0)
                        {
                            m_index = 0;
                        }
                        else
                        {
                            m_playCounts -= 1;
                            if(m_playCounts > 0)
                            {
                                m_index = 0;
                            }
                            //播放完毕
                            else
                            {
                                m_active = false;   //这行很重要，避免重复调用完成回调，避免释放数据后又加载了

                                if(m_finishCb != null)
                                {
                                    m_finishCb();
                                }
                                // Returns with m_index equal to the frame count, while the sprite
                                // keeps showing the last frame.
                                return;
                            }
                        }
                    }
                    if(m_active)
                    {
                        m_sprite.spriteName = m_spriteNames[m_index];
                        if (m_snap) m_sprite.MakePixelPerfect();

                        // Runs once per frame change, after the new frame is on the sprite, not
                        // once per tick.
                        if(m_frameChangeCb != null)
                        {
                            m_frameChangeCb();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The Current Frame Index
        /// </summary>
        public int curFrameIndex
        {
            get
            {
                return m_index;
            }
        }
        /// <summary>
        /// The Current Frame Name
        /// </summary>
        public string curFrameName
        {
            get
            {
                return m_spriteNames[m_index];
            }
        }
        /// <summary>
        /// Total Number Of Frames
        /// </summary>
        public int frames
        {
            get
            {
                return m_spriteNames.Count;
            }
        }

        /// <summary>
        /// Playback Speed
        /// </summary>
        public int framesPerSecond
        {
            get
            {
                return m_fps;
            }
            set
            {
                m_fps = value;
            }
        }

        /// <summary>
        /// 图片名称头
        /// </summary>
        public string namePrefix
        {
            get
            {
                return m_prefix;
            }
            set
            {
                // Rebuilds only when the prefix actually changes. Before initialisation m_sprite
                // is null, so the list stays empty until _checkInit rebuilds it.
                if (m_prefix != value)
                {
                    m_prefix = value;
                    RebuildSpriteList();
                }
            }
        }

        /// <summary>
        /// 判断动画放是否结束
        /// </summary>
        public bool isPlaying
        {
            get
            {
                return m_active;
            }
        }

        /// <summary>
        /// 获取动画列表
        /// </summary>
        public string[] frameNames
        {
            get
            {
                return m_spriteNames.ToArray();
            }
        }

        /// Rebuild the sprite list 
        void RebuildSpriteList()
        {
            // Cleared first, so a missing sprite or atlas leaves no frames at all.
            m_spriteNames.Clear();

            bool validUsePrefix = !string.IsNullOrEmpty(m_prefix);

            if (m_sprite != null && m_sprite.atlas != null)
            {
                List<UISpriteData> sprites = m_sprite.atlas.spriteList;

                for (int i = 0, imax = sprites.Count; i < imax; ++i)
                {
                    UISpriteData sprite = sprites[i];

                    // With an empty prefix, every sprite in the atlas becomes a frame.
                    if(validUsePrefix)
                    {
                        if (string.IsNullOrEmpty(m_prefix) || sprite.name.StartsWith(m_prefix))
                        {
                            m_spriteNames.Add(sprite.name);
                        }
                    }
                    else
                    {
                        m_spriteNames.Add(sprite.name);
                    }
                }

                // Names sort as strings, not numbers: run1, run10, run2 play in that order.
                // Zero-padded names such as run01 and run02 keep numeric order.
                m_spriteNames.Sort();
            }
        }

        public void Play(int counts = 1, System.Action finishCb = null, System.Action frameChangeCb = null)
        {

            // Play does not reset m_index or m_delta, so playback continues from the current
            // frame. Call SetBeginIndex first to start at frame 0.
            m_playCounts = counts;
            m_finishCb = finishCb;
            m_frameChangeCb = frameChangeCb;

            m_active = true;
            // AddUpdate ignores a callback that is already registered, so removing first keeps a
            // single registration however often Play is called.
            Call.instance.Remove(_Update);
            Call.instance.AddUpdate(_Update , 0);
        }

        public void Resume()
        {
            m_active = true;
            Call.instance.Remove(_Update);
            // Keeps the remaining loop count and the current frame from before Pause.
            Call.instance.AddUpdate(_Update, 0);
        }

        public void Pause()
        {
            m_active = false;
            // m_index, m_delta and m_playCounts are kept, so Resume continues from where playback
            // stopped.
            Call.instance.Remove(_Update);
        }

        public void SetBeginIndex(int index = 0)
        {
            // Indexes at or beyond the count wrap; for example, index 23 with 10 frames becomes 3.
            // Negative values are stored as given.
            if(m_spriteNames.Count > 0 && index >= m_spriteNames.Count)
            {
                index = index % m_spriteNames.Count;
            }
            m_index = index;

            //及时重置到开始显示的帧号
            if(m_sprite != null && m_spriteNames.Count > 0)
            {
                m_sprite.spriteName = m_spriteNames[m_index];
                if(m_snap)
                {
                    m_sprite.MakePixelPerfect();
                }
            }
        }

        public void SetRandomBeginIndex()
        {
            // Unity's integer Random.Range excludes the upper bound, giving 0 to count-1. An empty
            // list gives 0.
            int randIndex = Random.Range(0 , m_spriteNames.Count);
            SetBeginIndex(randIndex);
        }

        public void ResetAnimationFrames(string[] frames)
        {
            m_spriteNames.Clear();
            // Keeps the caller's order with no sort or prefix filter. The sprite itself changes
            // only at the next frame step.
            m_spriteNames.AddRange(frames);
            m_index = 0;
        }
        
        public void ResetAnimationFrames(List<string> frames)
        {
            m_spriteNames.Clear();
            m_spriteNames.AddRange(frames);
            m_index = 0;
        }
    }
}
