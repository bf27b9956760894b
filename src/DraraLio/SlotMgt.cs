/*
 * Runs a spin across all reel cells and decides when and in what order they stop. Spin starts the
 * cells and sets STATE_SPIN. Once SetSpinResult has supplied a result and every spinning cell has
 * left its own spin state, Update moves to STATE_STOPABLE and calls the stopable callback. From
 * there the auto-stop countdown, StopAll or per-cell calls stop the cells, and each finish reaches
 * _OnSingleReelFinish, which ends the spin in STATE_END once every spinning cell is finished.
 * ReadyNextSpin then prepares for the next Spin.
 */
using UnityEngine;
using MyCilentLibrary;
using System;
using System.Collections.Generic;
using igamingslib;
using DraraLio;

namespace DraraLio
{
	internal class SlotMgt : MonoBehaviour
	{
		public const int STATE_NONE = 0;
		public const int STATE_READY = 1;
		public const int STATE_SPIN = 2;
		public const int STATE_STOPABLE = 3;
		public const int STATE_STOP = 4;
		public const int STATE_END = 5;

		[SerializeField]
		private SlotCtl[] m_slots;

		/// <summary>
		/// Builds a new list on each read, so callers can change it without touching m_slots.
		/// </summary>
		public List<SlotCtl> slotCtls
		{
			get
			{
				List<SlotCtl> spins = new List<SlotCtl>();
				spins.AddRange(m_slots);
				return spins;
			}
		}

		private System.Action m_finishCb;
		private System.Action m_stopableCb;
		private System.Action<int> m_singleFinishCb;
		private System.Action<int> m_onEachReelReadyStop;

		private int[] m_spinResult;

		/// <summary>
		/// Both durations are in milliseconds, since the countdowns are reduced by
		/// Time.deltaTime*1000 each frame.
		/// </summary>
		[SerializeField]
		private int m_autoStopTime = 2000;
		[SerializeField]
		private int m_singleReelStopDuration = 400;
		private int m_autoStopTimeCountdown;
		private int m_handupSingleReelStopDuration;
		private int m_singleReelStopCountdownTime;
		private bool m_beAutoStop;
		private bool m_beReqStopAll;
		private int m_sequenceStopIndex;

		private int m_state = STATE_READY;


		/// <summary>
		/// SetReelFace is refused during these three states, and _OnSingleReelFinish ignores
		/// callbacks outside them.
		/// </summary>
		public bool isRolling
		{
			get{return m_state == STATE_SPIN || m_state == STATE_STOPABLE || m_state == STATE_STOP;}
		}
		private bool m_beTrigerHandup;

		private List<SlotCtl> m_spinReels = new List<SlotCtl>();

		private void Start()
		{
		}

		public int autoStopTime
		{
			get{return m_autoStopTime;}
			set{m_autoStopTime = value;}
		}

		public int singleReelStopDuration
		{
			get{return m_singleReelStopDuration;}
			set{m_singleReelStopDuration = value;}
		}

		public void ReadyNextSpin()
		{
			// Only END or READY are accepted, so a spin in progress cannot be reset.
			if(m_state != STATE_END && m_state != STATE_READY)
			{
				return;
			}

			m_state = STATE_READY;

			m_spinReels.Clear();

			foreach(var item in m_slots)
			{
				item.spinCtl.ResetState();
			}
		}

		public void SetReelFace(int[] reelFace)
		{
			if(isRolling)
			{
				return;
			}

			for(int i = 0; i < m_slots.Length; i++)
			{
				// Each reel shows three symbols, with the result in the middle between random
				// neighbours other than the result symbol.
				m_slots[i].spinCtl.SetReelFace(new int[]{Utility.GetRandomSymbolId(new int[]{reelFace[i]}), reelFace[i], Utility.GetRandomSymbolId(new int[]{reelFace[i]})});
			}
		}

		private void _CheckAutoStop()
		{
			// A HandUp stops the auto-stop countdown for the rest of the spin, because only Spin
			// clears m_beTrigerHandup. With 2000 and frames of 0.016 s, 16 is taken each frame, so
			// the stop sequence starts after about 125 frames if a result is set.
			if(!m_beAutoStop && !m_beTrigerHandup)
			{
				int passTime = System.Convert.ToInt32(Time.deltaTime*1000);
				m_autoStopTimeCountdown -= passTime;
				if(m_autoStopTimeCountdown <= 0)
				{
					m_autoStopTimeCountdown = 0;
					if(m_spinResult != null)
					{
						m_beAutoStop = true;
						_StopSequences();
					}
				}
			}
		}

		public void Update()
		{
			if(m_state == STATE_SPIN)
			{
				bool beStopable = true;
				foreach(var item in m_spinReels)
				{
					// A cell that is no longer rolling, or is still in its own SPIN state, keeps
					// the spin from becoming stoppable.
					if(!item.spinCtl.isRolling || item.spinCtl.state == SpinCtlState.STATE_SPIN)
					{
						beStopable = false;
						break;
					}
				}

				if(beStopable)
				{
					if(m_spinResult != null)
					{
						m_state = STATE_STOPABLE;
						if(m_stopableCb != null)
						{
							m_stopableCb();
						}
					}
				}
			}
			else if(m_state == STATE_STOPABLE)
			{
				_CheckAutoStop();
			}
			else if(m_state == STATE_STOP)
			{
				// Columns stop one at a time, m_singleReelStopDuration apart. The countdown starts
				// at 0, so column 0 stops on the first frame; with 400, the later columns follow
				// at about 400, 800, 1200 and 1600. Stepping runs only for an auto stop and halts
				// once StopAll is requested.
				int passTime = Convert.ToInt32(Time.deltaTime * 1000);
				m_singleReelStopCountdownTime -= passTime;
				if(m_singleReelStopCountdownTime <= 0
						&& m_sequenceStopIndex < 5
						&& !m_beReqStopAll
						&& m_beAutoStop)
				{
					m_singleReelStopCountdownTime = m_singleReelStopDuration;
					// Column k's cells are k, k+5 and k+10; a held cell ignores the stop.
					int index = m_sequenceStopIndex;
					if(index != -1)
					{
						_StopSingleReel(index);
						_StopSingleReel(index+5);
						_StopSingleReel(index+10);
					}
					m_sequenceStopIndex ++;
				}
			}
		}

		public System.Action<int> onEachReelReadyStop
		{
			set{m_onEachReelReadyStop = value;}
		}

		public void Spin(System.Action stopableCb, System.Action<int> singleFinishCb, System.Action allFinishCb, int[] holdReelIndex = null)
		{
			if(m_state != STATE_READY)
			{
				return;
			}

			m_stopableCb = stopableCb;
			m_finishCb = allFinishCb;
			m_singleFinishCb = singleFinishCb;
			m_state = STATE_SPIN;
			m_beAutoStop = false;
			m_spinResult = null;
			m_beReqStopAll = false;
			m_autoStopTimeCountdown = m_autoStopTime;
			m_beTrigerHandup = false;
			m_spinReels.Clear();

			// Cells listed in holdReelIndex are not spun and are left out of m_spinReels, so they
			// don't hold up the stoppable or finish checks; holding cells 2 and 7 keeps their
			// faces while the rest spin.
			if(holdReelIndex == null)
			{
				foreach(var item in m_slots)
				{
					item.spinCtl.Spin();
				}
				m_spinReels.AddRange(m_slots);
			}
			else
			{
				for(int i = 0; i < m_slots.Length; i++)
				{
					if(System.Array.IndexOf(holdReelIndex, i) != -1)
					{
						continue;
					}

					m_slots[i].spinCtl.Spin();
					m_spinReels.Add(m_slots[i]);
				}
			}
		}

		/// <summary>
		/// A result that arrives outside SPIN or STOPABLE is dropped, and without a result the spin
		/// never becomes stoppable.
		/// </summary>
		public void SetSpinResult(int[] spinResult)
		{
			if(m_state != STATE_STOPABLE && m_state != STATE_SPIN)
			{
				return;
			}
			m_spinResult = spinResult;	
		}

		private void _StopSequences()
		{
			if(m_state != STATE_STOPABLE)
			{
				return;
			}

			m_singleReelStopCountdownTime = 0;
			m_state = STATE_STOP;
			m_sequenceStopIndex = 0;
		}

		private void _StopSingleReel(int index)
		{
			if(m_onEachReelReadyStop != null)
			{
				m_onEachReelReadyStop(index);
			}

			// The cell stops on the result symbol between two random neighbours, the same layout
			// SetReelFace uses; m_spinResult must be set, which reaching the stoppable state
			// ensures.
			m_slots[index].spinCtl.CallStop(new int[]{Utility.GetRandomSymbolId(new int[]{m_spinResult[index]}), m_spinResult[index], Utility.GetRandomSymbolId(new int[]{m_spinResult[index]})}, ()=>{_OnSingleReelFinish(index);});
		}

		public void StopSingleReel(int index)
		{
			if(m_state != STATE_STOPABLE && m_state != STATE_STOP)
			{
				return;
			}
			_StopSingleReel(index);
		}

		/// <summary>
		/// Sets the stop-all flag so Update stops stepping columns, then stops every cell at once.
		/// </summary>
		public void StopAll()
		{
			if(m_state != STATE_STOPABLE && m_state != STATE_STOP)
			{
				return;
			}

			MGGameLog.Log("call SlotMgt StopAll");
			m_beReqStopAll = true;

			m_state = STATE_STOP;

			for(int i = 0; i < m_slots.Length; i++)
			{
				_StopSingleReel(i);
			}
		}

		private void _OnSingleReelFinish(int index)
		{
			// Finish callbacks that arrive after the spin has ended are ignored, so the all-finish
			// callback runs at most once per spin.
			if(!isRolling)
			{
				return;
			}
			if(m_singleFinishCb != null)
			{
				m_singleFinishCb(index);
			}

			bool beAllFinish = true;
			foreach(var item in m_spinReels)
			{
				if(item.spinCtl.state != SpinCtlState.STATE_FIN)
				{
					beAllFinish = false;
					break;
				}
			}
			if(beAllFinish)
			{
				m_state = STATE_END;
				if(m_finishCb != null)
				{
					m_finishCb();
				}
			}
		}

		public void HandUp(int index, int extraTime)
		{
			if(m_state != STATE_STOPABLE && m_state != STATE_STOP)
			{
				return;
			}

			m_beTrigerHandup = true;
			// The extra time is also added to the stepping countdown, so the next column in the
			// sequence waits for the held cell.
			m_singleReelStopCountdownTime += extraTime;
			m_slots[index].spinCtl.HandUp(extraTime, new int[]{Utility.GetRandomSymbolId(new int[]{m_spinResult[index]}), m_spinResult[index], Utility.GetRandomSymbolId(new int[]{m_spinResult[index]})},  ()=>{_OnSingleReelFinish(index);});
		}

		public void SetDirectStopMode(int index)
		{
			if(m_state != STATE_STOPABLE && m_state != STATE_STOP)
			{
				return ;
			}
			m_slots[index].spinCtl.DirectStop();
		}

		public void ClearAllEffect()
		{
			if(m_state != STATE_READY && m_state != STATE_END)
			{
				return;
			}

			foreach(var item in m_slots)
			{
				item.ClearAllEffect();
			}
		}
	}
}
