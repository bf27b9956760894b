using DraraLio;
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// A sprite animation that code puts on an object: DraraLio's MGSpriteAnimationEx added to it at the given
    /// frames per second, driven by Call.
    /// </summary>
    class SGUISpriteAnimation {
        MGSpriteAnimationEx m_animation;

        public SGUISpriteAnimation(GameObject go, int fps) {
            m_animation = go.AddComponent<MGSpriteAnimationEx>();
            m_animation.framesPerSecond = fps;
            m_animation.Init();
        }

        public string namePrefix { get { return m_animation.namePrefix; } set { m_animation.namePrefix = value; } }

        public GoAdaptor goAdaptor { get { return m_animation.goAdaptor; } }

        public bool isPlaying { get { return m_animation.isPlaying; } }

        public void SetRandomBeginIndex() {
            m_animation.SetRandomBeginIndex();
        }

        public void SetBeginIndex(int index) {
            m_animation.SetBeginIndex(index);
        }

        public void Play(int counts, System.Action finishCb) {
            m_animation.Play(counts, finishCb);
        }

        public void Pause() {
            m_animation.Pause();
        }
    }
}
