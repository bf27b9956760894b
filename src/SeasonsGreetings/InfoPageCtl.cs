/*
 * Controls the info page found as the scene object Panel180_Info, sliding and fading it in and
 * hiding it. PlayShow resets the page to its original x and pushes two tweens into one TweenLine:
 * a slide in from 1200 to the left over 800 ms and a fade-in over 500 ms. A per-frame Call update
 * drives that TweenLine until it stops. The state makes a second PlayShow during the animation do
 * nothing, and Show(false) or PlayHide always returns to READY.
 */
using System;
using DraraLio;
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// 管理解說頁面
    /// </summary>
    public class InfoPageCtl {
        public const int STATE_NONE = 0;
        public const int STATE_READY = 1;
        public const int STATE_PLAY_SHOW = 2;

        GoAdaptor m_src;
        int m_state;
        TweenLine m_tw;
        /// <summary>
        /// x as captured at construction. PlayShow restores it before building the tween, so every
        /// show starts from the same place even after an interrupted slide.
        /// </summary>
        float m_originalX;
        System.Action m_showFinishCb;

        public InfoPageCtl() {
            m_state = STATE_NONE;
            m_src = new GoAdaptor(GameObject.Find("Panel180_Info"));
            m_originalX = m_src.x;
            m_tw = new TweenLine(false);

            Show(false);
            m_state = STATE_READY;
        }

        /// <summary>
        /// 顯示或關閉
        /// </summary>
        /// <param name="beShow"></param>
        public void Show(bool beShow) {
            m_src.gameObject.SetActive(beShow);

            if (!beShow) {
                m_tw.Reset();
                // Setting READY also makes _OnPlayShowFinish ignore a late finish, so a page
                // hidden mid-slide skips its show callback.
                m_state = STATE_READY;
            } 
        }

        /// <summary>
        /// 是否顯示中
        /// </summary>
        public bool isActive { get { return m_src.gameObject.activeSelf; } }

        /// <summary>
        /// 播放顯示特效
        /// </summary>
        /// <param name="finishCb"></param>
        public void PlayShow(System.Action finishCb) {
            if (m_state != STATE_READY) {
                return;
            }
            this.Show(true);
            m_showFinishCb = finishCb;
            m_tw.Reset();

            //特效重設參考數
            m_src.x = m_originalX;

            double[][] tweenCurve = new double[][] { new double[] { 0.01, -0.50 }, new double[] { 0.75, 0.29 }, new double[] { 0.90, 0.08 } };
            // Slides from 1200 left of the resting x to the resting x, for example from -1200 to
            // 0, shaped by the three curve pairs.
            m_tw.PushTween(0, m_src, "x", m_src.x - 1200, m_src.x, 0, 800, null, tweenCurve);

            m_tw.PushTween(0, m_src, "alpha", 0, 1, 0, 500);
            m_tw.PushEnd(); //全部共用一個終點通知
            m_tw.Start(_OnPlayShowFinish);

            Call.instance.AddUpdate(_OnUpdate);
            m_state = STATE_PLAY_SHOW;

            SoundPlayer.Play(Sound.instance.SD_31Select);
        }
        void _OnPlayShowFinish() {
            if (m_state != STATE_PLAY_SHOW) {
                return;
            }
            m_state = STATE_READY;

            if (m_showFinishCb != null) {
                m_showFinishCb();
            }
        }
        void _OnUpdate(ICallItem item) {
            if (m_tw.isPlaying) {
                // passTime is taken in ms and divided by 1000 for TweenLine. The updater removes
                // itself once the tween is no longer playing.
                m_tw.Update(item.passTime / 1000f);
            } else {
                Call.instance.Remove(_OnUpdate);
            }
        }

        /// <summary>
        /// 播放關閉特效
        /// </summary>
        /// <param name="bePlaySound"></param>
        public void PlayHide(bool bePlaySound) {
            // There is no state guard, so hiding works from any state, including in the middle of
            // a slide.
            m_state = STATE_READY;
            this.Show(false);

            if (true == bePlaySound) {
                SoundPlayer.Play(Sound.instance.SD_31Select);
            }
        }
    }
}
