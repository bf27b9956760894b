/*
 * Animates one near-win ring on a reel, and gives it a dark, offset shadow sprite when it is
 * built. Play1 and Play2 push a fade from 30% to full alpha and a shrink from an enlarged scale
 * down to 1 into a TweenLine. Both also register _Update on the shared Call timer, which advances
 * the tween each frame and calls Stop once the ring's GameObject is inactive. Stop and Show(false)
 * end the tween and unhook the update.
 */
using DraraLio;
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// 停點亮圈，5粒為一組
    /// </summary>
    public class ListenFrame {
        const int STATE_NONE = 0;
        const int STATE_READY = 1;
        const int STATE_PLAYING = 2;
        /// <summary>
        /// Set to READY by the constructor and by Stop. Play1 and Play2 require READY but leave the
        /// state unchanged.
        /// </summary>
        int m_state;
        GoAdaptor m_src;
        TweenLine m_tw;

        public ListenFrame(GameObject src) {
            m_src = new GoAdaptor(src);
            _AddShadown(m_src.gameObject);

            m_tw = new TweenLine(false);            
            Show(false);
            m_state = STATE_READY;
        }

        void _AddShadown(GameObject src) {
            UISprite curSprite = src.GetComponent<UISprite>();
            // The shadow copies the sprite's atlas, frame name and size. It sits one depth below
            // the ring, shifted 4 right and 3 down, in black at 180/255 alpha, about 70%.
            UISprite shadow = NGUITools.AddSprite(src, curSprite.atlas, curSprite.spriteName);
            shadow.name = "shadow";
            shadow.depth = curSprite.depth - 1;
            shadow.width = curSprite.width;
            shadow.height = curSprite.height;
            shadow.color = new Color(0, 0, 0, 180f/255);
            Vector3 current = shadow.gameObject.transform.localPosition;
            current.x = 4;
            current.y = -3;
            shadow.gameObject.transform.localPosition = current;
            shadow.gameObject.SetActive(true);
        }


        /// <summary>
        /// 顯示
        /// </summary>
        /// <param name="beShow"></param>
        public void Show(bool beShow) {
            m_src.gameObject.SetActive(beShow);
            if (!beShow) {
                Stop();
            } 
        }

        public void Play1() {
            if (m_state != STATE_READY) {
                return;
            }
            m_tw.Reset();

            //滾輪聽牌圈第一種Zoom-In淡入動畫
            //透明度 30% 在 100ms 內調整到 100%，縮放比例 190% 在 140ms 內調整到 100%
            m_tw.PushTween(0, m_src, "alpha", 0.3, 1, 0, 100);
            m_tw.PushTween(0, m_src, "scale", 1.9, 1, 0, 140, null, new double[][] { new double[] { 0.8, 0.1 } });
            m_tw.PushEnd();
            // No finish callback is given, so _Update stays registered after the tween ends, until
            // Stop or deactivation.
            m_tw.Start(null);
            Call.instance.AddUpdate(_Update);
        }

        public void Play2() {
            if (m_state != STATE_READY) {
                return;
            }
            m_tw.Reset();

            //滾輪聽牌圈第二種Zoom-In淡入動畫
            //透明度 30% 在 120ms 內調整到 100%，縮放比例 250% 在 160ms 內調整到 100%
            m_tw.PushTween(0, m_src, "alpha", 0.3, 1, 0, 120);
            m_tw.PushTween(0, m_src, "scale", 2.5, 1, 0, 160, null, new double[][] { new double[] { 0.8, 0.1 } });
            m_tw.PushEnd();
            m_tw.Start(null);
            Call.instance.AddUpdate(_Update);
        }

        /// <summary>
        /// Show(false) calls this as well, so every hide removes the update.
        /// </summary>
        public void Stop() {
            m_tw.Stop();
            m_state = STATE_READY;
            Call.instance.Remove(_Update);
        }

        void _Update(ICallItem item) {
            // Catches a ring deactivated elsewhere without going through Show, and unhooks the
            // update.
            if (!m_src.gameObject.activeSelf) {
                Stop();
                return;
            }

            if (m_tw.isPlaying) {
                // passTime is taken in ms and divided by 1000 to give the seconds TweenLine.Update
                // uses.
                m_tw.Update(item.passTime / 1000f);
            }
        }
    }
}
