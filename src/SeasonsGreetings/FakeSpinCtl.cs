/*
 * Fakes a spinning reel by hiding its symbol sprites and looping a sprite animation, then puts the
 * result sprites back and runs a stop tween when told to stop. Spin moves READY to SPINING. HandUp
 * optionally moves to HAND_UP, where Update counts down extraTime ms and then calls CallStop
 * itself. CallStop enters STOPING, and the tween's end calls _OnStopFinish, which sets STOPED,
 * restores visibility and fires the finish callback. The owner must call Update every frame with
 * seconds, and ResetState before the next Spin.
 */
using DraraLio;
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// 表示滾輪的SPIN操作說明
    /// </summary>
    /// <remarks>
    /// 1.Game Start 進入 STATE_READY
    /// 2.開始轉 Spin() -> STATE_SPINING
    /// 3.收到控替訊息，執行停止動作 -> STATE_STOPING
    /// 4.停止動作達到中止 -> STATE_STOPED
    /// </remarks>
    class FakeSpinCtl : SpinCtl {
        /// <summary>
        /// Holds one of the SpinCtl state constants. Spin, CallStop and HandUp check it and return
        /// silently when called out of order.
        /// </summary>
        int m_state;
        GameObject[] m_slotSymbols;
        System.Action m_finishCb;
        TweenLine m_stopTweenLine;
        /// <summary>
        /// Indices into m_slotSymbols that stay visible while the reel is idle. The other symbols
        /// show only during the stop tween.
        /// </summary>
        int[] m_viewableIndex;
        /// <summary>
        /// Last face or result that was set. curSymbolId reads element 1, so the array needs at
        /// least two entries.
        /// </summary>
        int[] m_symbolId;
        /// <summary>
        /// Remaining hand-up wait in milliseconds, counted down by Update.
        /// </summary>
        int m_handupTime;
        /// <summary>
        /// Set by DirectStop. CallStop then pushes the stop tween forward by 99999 so that it
        /// finishes at once. Spin clears it.
        /// </summary>
        bool m_beDirectStop;
        SGUISpriteAnimation m_fakeSpin;

        public FakeSpinCtl(GameObject[] slotSymbolsObj, GameObject fakeSpinObj, string fakeSpinAnimationPrefix, TweenLine stopTweenLine, int[] viewableIndex) {
            m_state = STATE_NONE;
            m_slotSymbols = slotSymbolsObj;
            m_stopTweenLine = stopTweenLine;
            m_viewableIndex = viewableIndex;
            // The animation starts hidden. Spin shows it and CallStop hides it again.
            m_fakeSpin = new SGUISpriteAnimation(fakeSpinObj, 30);
            m_fakeSpin.namePrefix = fakeSpinAnimationPrefix;
            m_fakeSpin.goAdaptor.gameObject.SetActive(false);
            _ApplySlotSymbolViewable();
            m_state = STATE_READY;
        }

        void _ApplySlotSymbolViewable() {
            foreach (var obj in m_slotSymbols) {
                obj.SetActive(false);
            }
            foreach (var index in m_viewableIndex) {
                m_slotSymbols[index].SetActive(true);
            }
        }

        /// <summary>
        /// 取得目前狀態
        /// </summary>
        public override int state { get { return m_state; } }

        /// <summary>
        /// 目前停止在的圖號編號
        /// </summary>
        public int curSymbolId {
            get {
                return m_symbolId[1];
            }
        }

        /// <summary>
        /// 是否正在轉動中
        /// </summary>
        public override bool isRolling { get { return m_state == STATE_SPIN_UP_ACC || m_state == STATE_STOPING || m_state == STATE_SPINING || m_state == STATE_HAND_UP; } }

        /// <summary>
        /// 重設回 ST_READY ，之後再轉動時，會使用 ReelBeginVelocity 的加速度
        /// </summary>
        /// <remarks>
        /// 使用時機停止滾輪轉後，當以後再轉動時，會使用一開始轉動的加速度值
        /// </remarks>
        public override void ResetState() { 
            m_state = STATE_READY;
        }

        public override void Update(float deltaTime) {
            if (m_state == STATE_STOPING) {
                m_stopTweenLine.Update(deltaTime);

            } else if (m_state == STATE_HAND_UP) {
                // deltaTime is in seconds, so a 0.016 s frame takes 16 ms off. HandUp(500, ...)
                // therefore stops on about the 32nd frame.
                m_handupTime -= System.Convert.ToInt32(deltaTime * 1000);
                if (m_handupTime <= 0) {
                    // CallStop accepts HAND_UP and switches to STOPING, so this branch fires only
                    // once.
                    CallStop(m_symbolId, m_finishCb);
                }
            }
        }

        /// <summary>
        /// 開始轉動
        /// </summary>
        public override void Spin() {
            if (m_state != STATE_READY) {
                return;
            }

            foreach (var obj in m_slotSymbols) {
                obj.SetActive(false);
            }
            m_fakeSpin.goAdaptor.gameObject.SetActive(true);
            m_fakeSpin.SetRandomBeginIndex();
            m_fakeSpin.Play(0, null);
            m_state = STATE_SPINING;
            m_handupTime = 0;
            m_beDirectStop = false;
        }

        public override void SetReelFace(int[] symbolId) {
            // Ignored while rolling, so the face cannot change mid-spin. Sprites are set in
            // m_slotSymbols order, so symbolId needs an entry for each symbol.
            if (this.isRolling) {
                return;
            }

            int index = 0;
            foreach (var obj in m_slotSymbols) {
                obj.GetComponent<UISprite>().spriteName = Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME[symbolId[index++]];
            }

            m_symbolId = symbolId;
        }

        public override void CallStop(int[] resultIds, System.Action finishCb) {
            // Accepts only SPINING or HAND_UP. A call during STOPING or before Spin is dropped
            // together with its callback.
            if (m_state != STATE_SPINING && m_state != STATE_HAND_UP) {
                return;
            }

            string[] spriteNames = new string[resultIds.Length];
            for (int i = 0; i < spriteNames.Length; i++) {
                spriteNames[i] = Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME[resultIds[i]];
            }

            m_symbolId = resultIds;
            m_finishCb = finishCb;

            m_fakeSpin.Pause();
            m_fakeSpin.goAdaptor.gameObject.SetActive(false);
            // Every symbol shows during the stop tween, not only the viewable ones, and
            // _OnStopFinish trims them back. resultIds needs an entry for each symbol.
            for (int k = 0; k < m_slotSymbols.Length; k++) {
                GameObject go = m_slotSymbols[k];
                go.SetActive(true);
                go.GetComponent<UISprite>().spriteName = spriteNames[k];
            }
            // Stop rewinds any tween left from an earlier stop before Start runs it toward
            // _OnStopFinish.
            m_stopTweenLine.Stop();
            m_stopTweenLine.Start(_OnStopFinish);

            m_state = STATE_STOPING;

            // The state is already STOPING here, so a tween that completes inside this Update
            // passes the check in _OnStopFinish.
            if (m_beDirectStop) {
                m_stopTweenLine.Update(99999);
            }
        }
        void _OnStopFinish() {
            // This guard keeps a late tween callback that arrives after a reset or a second finish
            // from firing the finish callback.
            if (m_state != STATE_STOPING) {
                return;
            }

            m_state = STATE_STOPED;
            foreach (var obj in m_slotSymbols) {
                obj.SetActive(false);
            }
            _ApplySlotSymbolViewable();

            if (m_finishCb != null) {
                m_finishCb();
            }
        }

        /// <summary>
        /// 結束動作給予額外停止時間，全部結束後呼叫 CallStop()
        /// </summary>
        public override void HandUp(int extraTime, int[] resultIds, System.Action finishCb) {
            if (m_state != STATE_SPINING && m_state != STATE_SPIN_UP_ACC) {
                return;
            }

            // The results and the callback are stored for the deferred CallStop that Update makes.
            m_state = STATE_HAND_UP;
            m_handupTime = extraTime;
            m_symbolId = resultIds;
            m_finishCb = finishCb;
        }

        /// <summary>
        /// 直接停下來
        /// </summary>
        public override void DirectStop() {
            // Only records the request, and the reel keeps spinning. The next CallStop then ends
            // its stop tween at once.
            m_beDirectStop = true;
        }

        /// <summary>
        /// 切換停止動態
        /// </summary>
        public void SwitchStopTween(int index) {
        }

    }
}
