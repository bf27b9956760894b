using DraraLio;
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// One of the 15 cells: its spin controller (the scrolling RealSpinCtl when the scene sets m_beRealSpin,
    /// else the FakeSpinCtl), three symbols of which the middle one shows, a dark cover and the symbol's effect
    /// animation (its sprite name and "_" then the frame).
    /// </summary>
    class SlotCtl : MonoBehaviour {
        // The real spin: cell height, top speed (units a frame) and spin-up time; the stop drops the panel in.
        const float CELL_HEIGHT = 150;
        const float SPIN_VELOCITY = 40;
        const int SPIN_UP_MS = 300;
        const int STOP_MS = 150;

        public bool m_beRealSpin;
        public GameObject m_spinPanel;
        public GameObject[] m_slotSymbols;
        public GameObject m_fakeSpin;
        public GameObject m_dark;
        public GameObject m_effect;

        SpinCtl m_spinCtl;
        SGUISpriteAnimation m_effectAnimation;
        int m_symbolId;
        bool m_bePlayingEffect;

        void Start() {
            GoAdaptor panel = new GoAdaptor(m_spinPanel);
            TweenLine stopTw = new TweenLine(false);
            stopTw.PushTween(0, panel, "y", -CELL_HEIGHT / 5, 0, 0, STOP_MS);
            stopTw.PushEnd();
            if (m_beRealSpin) {
                RealSpinCtl real = new RealSpinCtl(m_spinPanel, m_slotSymbols, new int[] { 1 }, Define.REEL_STRIP, Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME, CELL_HEIGHT * 2 / 3, -CELL_HEIGHT * 2 / 3, CELL_HEIGHT);
                TweenLine spinUpTw = new TweenLine(false);
                spinUpTw.PushTween(0, real, "velocity", 0, SPIN_VELOCITY, 0, SPIN_UP_MS);
                spinUpTw.PushEnd();
                real.SetSpinTweenLine(spinUpTw, new TweenLine[] { stopTw });
                m_spinCtl = real;
            } else {
                m_spinCtl = new FakeSpinCtl(m_slotSymbols, m_fakeSpin, "fakeSpin_", stopTw, new int[] { 1 });
            }
            m_effectAnimation = new SGUISpriteAnimation(m_effect, 12);
            m_effect.SetActive(false);
            m_dark.SetActive(false);
        }

        void Update() {
            m_spinCtl.Update(Time.deltaTime);
        }

        public SpinCtl spinCtl { get { return m_spinCtl; } }

        public bool bePlayingEffect { get { return m_bePlayingEffect; } }

        public void SetFace(int symbolId) {
            m_symbolId = symbolId;
            m_spinCtl.SetReelFace(_Ids(symbolId));
        }

        public void Spin() {
            m_spinCtl.ResetState();
            m_spinCtl.Spin();
        }

        /// <summary>
        /// Stops on the symbol, after the hand-up time when there is one; cb when it has stopped.
        /// </summary>
        public void Stop(int symbolId, int handUpMs, System.Action cb) {
            m_symbolId = symbolId;
            if (handUpMs > 0) {
                m_spinCtl.HandUp(handUpMs, _Ids(symbolId), cb);
            } else {
                m_spinCtl.CallStop(_Ids(symbolId), cb);
            }
        }

        // The symbol with a neighbour above and below it.
        int[] _Ids(int symbolId) {
            int n = Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME.Length;
            return new int[] { (symbolId + 1) % n, symbolId, (symbolId + n - 1) % n };
        }

        public void SetSymbolDark(bool beDark) {
            m_dark.SetActive(beDark);
        }

        // The effect plays on the lit symbol.
        public void PlaySymbolEffect() {
            SetSymbolDark(false);
            m_bePlayingEffect = true;
            m_effect.SetActive(true);
            m_effectAnimation.namePrefix = Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME[m_symbolId] + "_";
            m_effectAnimation.SetBeginIndex(0);
            m_effectAnimation.Play(1, _OnEffectFinish);
        }

        void _OnEffectFinish() {
            m_bePlayingEffect = false;
            m_effect.SetActive(false);
        }

        /// <summary>
        /// Ends the effect and the dark cover, before the next spin.
        /// </summary>
        public void ClearEffect() {
            m_effectAnimation.Pause();
            _OnEffectFinish();
            SetSymbolDark(false);
        }
    }
}
