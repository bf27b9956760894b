/*
 * Wraps an SGUISpriteAnimation on this frame's own GameObject, which is hidden from Start on.
 * Show(false) pauses the animation before deactivating the object, and Play restarts it from frame
 * 0 unless it is already playing.
 */
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// 框的顯示控制
    /// </summary>
    public class FrameCtl : MonoBehaviour {
        SGUISpriteAnimation m_animation;

        void Start() {
            m_animation = new SGUISpriteAnimation(this.gameObject, 18);
            Show(false);
        }

        void Update() {
        }

        /// <summary>
        /// 顯示
        /// </summary>
        /// <param name="beShow"></param>
        public void Show(bool beShow) {
            if (!beShow) {
                m_animation.Pause();
            }
            this.gameObject.SetActive(beShow);
        }

        /// <summary>
        /// 播放框框效果
        /// </summary>
        public void Play() {
            // A second Play while the animation runs is ignored, so a cell shared by several
            // winning lines is not restarted.
            if (m_animation.isPlaying) {
                return;
            }
            m_animation.SetBeginIndex(0);
            m_animation.Play(0, null);
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop() {
            m_animation.Pause();
        }
    }
}
