/*
 * Spins a reel by scrolling a panel of symbol sprites and recycling them along a reel strip, then
 * settles it with one of several stop tweens. Spin picks a random strip position and runs the
 * velocity tween in SPIN_UP_ACC, and the tween's end moves to SPINING. In both of those states
 * Update moves the panel down by velocity and _CheckUpdatePanelSpriteFace wraps it while stepping
 * the strip index. HandUp defers the stop through a countdown in Update. CallStop writes the
 * result sprites and starts the selected stop tween, whose end in _OnStopFinish sets STOPED and
 * calls the finish callback.
 */
using System;
using DraraLio;
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// 表示滾輪的SPIN操作說明
    /// </summary>
    /// <remarks>
    /// 1.Game Start 進入 STATE_READY
    /// 2.開始轉 Spin() -> STATE_SPIN_UP_ACC
    /// 3.轉動速度達到一致速度，進入 -> STATE_SPINING
    /// 4.收到控替訊息，執行停止動作 -> STATE_STOPING
    /// 5.停止動作達到中止 -> STATE_STOPED
    /// </remarks>
    class RealSpinCtl : SpinCtl {
        int m_state;
        GameObject[] m_slotSymbols;
        System.Action m_finishCb;
        TweenLine m_beginVelocityTw;
        TweenLine[] m_stopPosTw;
        int[] m_viewableIndex;
        /// <summary>
        /// Subtracted from the panel y once per Update call, so the speed is in units per frame,
        /// not per second.
        /// </summary>
        float m_velocity;
        GoAdaptor m_symbolsPanel;

		/// <summary>
		/// Symbol ids in reel order. m_curIndex is a position in this array and wraps around its
		/// length.
		/// </summary>
		int[] m_reelStrip;
		string[] m_reelIdToSpriteName;

		int m_curIndex;
		/// <summary>
		/// The panel y is kept between these two bounds. At or above m_switchCellPy the strip index
		/// goes up by one and the panel moves down by m_switchOffsetY. At or below m_switchFloorPy
		/// the index goes down by one and the panel moves up.
		/// </summary>
		float m_switchCellPy;
		float m_switchFloorPy;
		float m_switchOffsetY;

		/// <summary>
		/// Result ids kept by HandUp for the delayed CallStop.
		/// </summary>
		int[] m_spinResult;

		int m_handupTime;
		bool m_beDirectStop;
		/// <summary>
		/// Index into m_stopPosTw chosen through SwitchStopTween. It is fixed once a stop has
		/// begun.
		/// </summary>
		int m_stopTweenIndex;

        /// <summary>
        /// 取得目前轉動狀態
        /// </summary>
        public override int state { get { return m_state; } }

        /// <summary>
        /// 是否正在轉動中
        /// </summary>
        public override bool isRolling { get { return m_state == STATE_SPIN_UP_ACC || m_state == STATE_STOPING || m_state == STATE_SPINING || m_state == STATE_HAND_UP; } }

        /// <summary>
        /// 目前停止在的圖號編號
        /// </summary>
        /// <remarks>
        /// 找不到 = -1
        /// </remarks>
        public int curSymbolId
        {
            get
            {
                // Reads the sprite of symbol 1 and looks its name up in the id-to-name table. The
                // first matching id is returned, or -1 if none matches.
                var spriteName = m_slotSymbols[1].GetComponent<UISprite>().spriteName;
                for (int i = 0; i < m_reelIdToSpriteName.Length; i++)
                {
                    if (m_reelIdToSpriteName[i] == spriteName)
                    {
                        return i;
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// 轉動速度 
        /// </summary>
        public float velocity { get { return m_velocity; } set { m_velocity = value; } }

        public GoAdaptor symbolsPanel { get { return m_symbolsPanel; } }

        public RealSpinCtl(GameObject symbolsPanel, GameObject[] slotSymbolsObj, int[] viewableIndex, int[] reelStrip, string[] reelIdToSpriteName, /*软停相关*/ float switchCellPy, float switchFloorPy, float switchOffsetY) {
            m_state = STATE_NONE;
            m_slotSymbols = slotSymbolsObj;
            m_viewableIndex = viewableIndex;
            m_symbolsPanel = new GoAdaptor(symbolsPanel);

            /*软停相关*/
			m_reelStrip = reelStrip;
			m_reelIdToSpriteName = reelIdToSpriteName;
			m_switchCellPy = switchCellPy;
			m_switchFloorPy = switchFloorPy;
			m_switchOffsetY = switchOffsetY;

			m_curIndex = 0;
			m_beginVelocityTw = new TweenLine(false);
			m_stopTweenIndex = 0;
			_ApplySlotSymbolViewable();
			m_state = STATE_READY;
        }

        void _ApplySlotSymbolViewable()
        {
            foreach (var obj in m_slotSymbols)
            {
                obj.SetActive(false);
            }
            foreach (var index in m_viewableIndex)
            {
                m_slotSymbols[index].SetActive(true);
            }
        }

        public override void SetReelFace(int[] symbolId)
        {
            if (this.isRolling)
            {
                return;
            }

            int index = 0;
            foreach (var obj in m_slotSymbols)
            {
                // Unlike FakeSpinCtl, the ids are not stored, so curSymbolId reads them back from
                // the sprites.
                obj.GetComponent<UISprite>().spriteName = m_reelIdToSpriteName[symbolId[index++]];
            }
        }

        public void SetSpinTweenLine(TweenLine beginVelocityTw, TweenLine[] stopPosTw) {
            // The tweens can be swapped only while the reel is idle.
            if (m_state != STATE_READY && m_state != STATE_STOPED) {
                return;
            }

            m_beginVelocityTw = beginVelocityTw;
            m_stopPosTw = stopPosTw;
        }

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
			if (m_state == STATE_SPIN_UP_ACC)
			{
				m_beginVelocityTw.Update(deltaTime);
				// deltaTime does not scale this step; only the velocity tween uses deltaTime.
				m_symbolsPanel.y -= m_velocity;
				_CheckUpdatePanelSpriteFace();
			}
			else if (m_state == STATE_SPINING)
			{
				m_symbolsPanel.y -= m_velocity;
				_CheckUpdatePanelSpriteFace();
			}
			else if (m_state == STATE_STOPING)
			{
				//軟停用的
				m_stopPosTw[m_stopTweenIndex].Update(deltaTime);
			}
			else if (m_state == STATE_HAND_UP)
			{
				// deltaTime is in seconds and is converted to the ms that HandUp's extraTime uses.
				m_handupTime -= System.Convert.ToInt32(deltaTime * 1000);
				if (m_handupTime <= 0)
				{
					// CallStop sets the state to STOPING itself, and may even finish the stop on a
					// direct stop.
					CallStop(m_spinResult, m_finishCb);
				}
			}
        }

		//硬停用來判斷 m_curIndex 是否已經判斷到最大的數字
        int _GetSafeMoveIndex(int indexValue) { //找到正確更換圖面順序
			// Wraps by one lap either way.
			if (indexValue < 0)
			{
				// The input is expected to lie within one lap of the strip: with a length of 20,
				// -1 gives 19 and 21 gives 1.
				indexValue += m_reelStrip.Length;
			}
			else if (indexValue >= m_reelStrip.Length)
			{
				indexValue -= m_reelStrip.Length;
			}

			return indexValue;
        }

        /// <summary>
        /// 已經判斷是否有需要刷新硬停和變化圖面位置，但是滾輪會有慣性，或許有必要重製位置
        /// </summary>
        void _CheckUpdatePanelSpriteFace() {
			bool beInRange = false;
			bool needsChange = false;
			// Repeats until y is back between the bounds, so a high speed can step several cells
			// in one frame. Worked example: with floor -100, offset 100 and y -250, the loop gives
			// -150 with index -1, then -50 with index -2.
			do
			{
				if (m_symbolsPanel.y >= m_switchCellPy)
				{
					m_curIndex++;
					needsChange = true;
					m_symbolsPanel.y -= m_switchOffsetY;
				}
				else if (m_symbolsPanel.y <= m_switchFloorPy)
				{
					m_curIndex--;
					needsChange = true;
					m_symbolsPanel.y += m_switchOffsetY;
				}
				else
				{
					beInRange = true;
				}
				m_curIndex = _GetSafeMoveIndex(m_curIndex);
			} while (!beInRange);

			if (needsChange)
			{
				for (int k = 0; k < m_slotSymbols.Length; k++)
				{
					GameObject go = m_slotSymbols[k];
					// Symbol k shows strip entry m_curIndex + k, so the sprites show consecutive
					// strip cells starting at the current index.
					int stripIndex = _GetSafeMoveIndex(m_curIndex + k);
					string spriteName = m_reelIdToSpriteName[m_reelStrip[stripIndex]];

					// Only sprite names that changed are written.
					if (spriteName != go.GetComponent<UISprite>().spriteName)
					{
						go.GetComponent<UISprite>().spriteName = spriteName;
					}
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

            // Every symbol shows while spinning, and _OnStopFinish trims them back to the viewable
            // ones.
            foreach (var obj in m_slotSymbols) {
                obj.SetActive(true);
            }
			//軟停用的
			m_curIndex = UnityEngine.Random.Range(0, m_reelStrip.Length);
			// Random.Range with ints excludes its upper bound, so the random start index above is
			// always a valid strip position. Stop then Start rewinds the velocity tween before
			// running it.
			m_beginVelocityTw.Stop();
			m_beginVelocityTw.Start(_OnBeginVelocityFinish);

            m_state = STATE_SPIN_UP_ACC;
            m_beDirectStop = false;
        }
        void _OnBeginVelocityFinish() {
            // This guard ignores a late tween end after a hand-up or a stop, so the state is not
            // pulled back to SPINING.
            if (m_state != STATE_SPIN_UP_ACC) {
                return;
            }
            m_state = STATE_SPINING;
        }

        /// <summary>
        /// 呼叫要求停止動作，會將滾輪停在指定位置
        /// </summary>
        /// <param name="resultIds">要停止的圖面編號，滾輪陣列1-5，每輪3顆圖面</param>
        public override void CallStop(int[] resultIds, System.Action finishCb) { 
            if (m_state != STATE_SPINING && m_state != STATE_HAND_UP) {
                return;
            }
			m_spinResult = resultIds;
			m_finishCb = finishCb;

			// resultIds maps onto m_slotSymbols by index, so it must not be longer than the symbol
			// array.
			for (int i = 0; i < resultIds.Length; i++)
			{
				string spriteName = m_reelIdToSpriteName[resultIds[i]];
				GameObject go = m_slotSymbols[i];
				go.GetComponent<UISprite>().spriteName = spriteName;
			}

			// Stop then Start rewinds the chosen stop tween before running it toward
			// _OnStopFinish.
			m_stopPosTw[m_stopTweenIndex].Stop();
			m_stopPosTw[m_stopTweenIndex].Start(_OnStopFinish);

			m_state = STATE_STOPING;

			// Advancing by 99999 takes the tween to its end in one call. The state is already
			// STOPING, so _OnStopFinish accepts it.
			if (m_beDirectStop)
			{
				m_stopPosTw[m_stopTweenIndex].Update(99999);
			}
        }
        void _OnStopFinish() {
            if (m_state != STATE_STOPING) {
                return;
            }

            m_state = STATE_STOPED;

            _ApplySlotSymbolViewable();

            if (m_finishCb != null) {
                m_finishCb();
            }
        }

        /// <summary>
        /// 結束動作給予額外停止時間，全部結束後呼叫 RealSpinCtl.CallStop()
        /// </summary>
		public override void HandUp(int extraTime, int[] resultIds, System.Action finishCb)
		{
			// Also accepted in SPIN_UP_ACC, so a stop can be deferred before the reel reaches full
			// speed.
			if (m_state != STATE_SPIN_UP_ACC && m_state != STATE_SPINING)
			{
				return;
			}

			m_state = STATE_HAND_UP;
			m_handupTime = extraTime;
			m_spinResult = resultIds;
			m_finishCb = finishCb;
		}

        /// <summary>
        /// 直接停下來
        /// </summary>
        public override void DirectStop() {
			// Only records the request. The next CallStop, direct or after HandUp, ends its tween
			// at once. Spin clears the flag.
			m_beDirectStop = true;
        }

        /// <summary>
        /// 切換停止動態
        /// </summary>
        public void SwitchStopTween(int index) {
            // Ignored mid-stop, so the tween carrying out the stop is not swapped. The index must
            // be within m_stopPosTw.
            if (m_state == STATE_STOPING) {
                return;
            }
            m_stopTweenIndex = index;
        }
    }
}
