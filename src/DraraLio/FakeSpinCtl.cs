/*
 * Drives a reel that only pretends to spin. Spin hides the slot symbols and loops a sprite
 * animation in their place. CallStop pauses that animation, writes the result sprites and settles
 * straight to STOPED, leaving only the m_viewableIndex slots shown. HandUp is a delayed stop: it
 * stores the results and callback and speeds the animation up, and Update counts the extra time
 * down before calling CallStop itself. Spin, HandUp and CallStop do nothing outside their expected
 * states, so the order is Spin, then HandUp or CallStop, then ResetState before the next Spin.
 */
using System;
using UnityEngine;

//假滚(假滚没有得奖的时候)
namespace DraraLio
{
	internal class FakeSpinCtl : SpinCtl
	{
		public override int 		state						{ get { return m_state;				} }
		public	int			curSymbolId					{ get { return m_symbolId[1];		} } //显示窗口内中间的符号
		/// <summary>
		/// Covers the four moving states; in any other state the reel counts as still, which is
		/// when SetReelFace is accepted.
		/// </summary>
		public override bool		isRolling					{ get { return m_state == STATE_SPIN_UP_ACC || m_state == STATE_STOPING || m_state == STATE_SPINING || m_state == STATE_HAND_UP; } } //滚动中
		
		public override void		ResetState()				{ m_state = STATE_READY;						}

		public FakeSpinCtl(GameObject[] slotSymbolsObj,GameObject fakeSpinObj,string fakeSpinAnimationPrefix,
	                   TweenLine stopTweenLine,int[] viewableIndex)
		{
			m_state										= STATE_NONE; //习惯0是1的前置状态

			m_slotSymbols								= slotSymbolsObj;
			m_stopTweenLine								= stopTweenLine;

			m_viewableIndex								= viewableIndex;

			m_fakeSpin									= new SpriteAnimation(fakeSpinObj,50,null);
			m_fakeSpin.namePrefix								= fakeSpinAnimationPrefix;
			m_fakeSpin.goAdaptor.gameObject.SetActive(false); //喷射效果先隐藏

			// Hides every slot, then shows only the listed ones, so the reel starts in its resting
			// look before reaching READY.
			_ApplySlotSymbolViewable();

			m_state										= STATE_READY;
		}


		private void _ApplySlotSymbolViewable() //让各位置符号显示 m_viewableIndex
		{
			foreach(GameObject obj in m_slotSymbols)
			{
				obj.SetActive(false);
			}
			
			foreach(int index in m_viewableIndex)
			{
				m_slotSymbols[index].SetActive(true);
			}
		}


		public override void	Update(float deltaTime)
		{
			if(m_state == STATE_STOPING)
			{
				m_stopTweenLine.Update(deltaTime);
			}
			else if(m_state == STATE_HAND_UP) //假滚手动停
			{
				// Counts down in milliseconds, rounded per frame. With extraTime 300 and 16 ms
				// frames it is 12 after 18 frames and -4 on the 19th, so CallStop fires the stored
				// callback inside that Update.
				m_handupTime							-= Convert.ToInt32(deltaTime*1000);
				if(m_handupTime <= 0)
				{
					CallStop(m_symbolId,m_finishCb);
				}
			}
		}

		/// <summary>
		/// Settles a stop: marks STOPED, leaves only the viewable slots shown, then invokes the
		/// finish callback last so the callback sees the final state.
		/// </summary>
		private void _OnStopFinish()
		{
			if(m_state != STATE_STOPING) 
			{
				return;
			}
            		
			m_state										= STATE_STOPED;
			
			//恢复显示的符号(简化代码,不考虑显示符号的开销了)
			foreach(GameObject obj in m_slotSymbols)
			{
				obj.SetActive(false);
			}

			_ApplySlotSymbolViewable();
			
			if(m_finishCb != null) 
			{
				m_finishCb();
			}
		}

		public override void		Spin()
		{
			if(m_state != STATE_READY) 
			{
				return;
			}

			//隐藏所有符号
			foreach(GameObject obj in m_slotSymbols)
			{
				obj.SetActive(false);
			}
            
			m_fakeSpin.speedUP = 1; //速度恢复正常
			m_fakeSpin.goAdaptor.gameObject.SetActive(true); 
			m_fakeSpin.SetRandomBeginIndex();
			m_fakeSpin.Play(0,null);
            
			m_state										= STATE_SPINING;
			// Clears any countdown left from an earlier hand-up.
			m_handupTime								= 0;

			m_beDirectStop								= false;
		}
		public override void		SetReelFace(int[] symbolId)
		{
			if(isRolling) 
			{
				return;
			}
            
			int index									= 0;
			foreach(GameObject obj in m_slotSymbols)
			{
				// Sprites are assigned in slot order from symbolId, one entry per slot.
				obj.GetComponent<UISprite>().spriteName	= Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME[symbolId[index++]];
			}

			m_symbolId									= symbolId;
		}
		public override void		CallStop(int[] resultIds,Action finishCb)
		{
			if(m_state != STATE_SPINING && m_state != STATE_HAND_UP) 
			{
				return;
			}
            
			// Names are looked up before any state changes, so a bad id throws while the reel is
			// still spinning. names is indexed by slot below, so resultIds needs at least one
			// entry per slot.
			string[] names								= new string[resultIds.Length];
			for(int index = 0;index < names.Length;index++)
			{
				names[index]							= Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME[resultIds[index]];
			}
			
			// The caller's array is kept rather than copied; curSymbolId reads its index 1
			// afterwards.
			m_symbolId									= resultIds;
			m_finishCb									= finishCb;
            
			m_fakeSpin.Pause();
			m_fakeSpin.goAdaptor.gameObject.SetActive(false); //喷射效果先隐藏
            
			for(int index = 0;index < m_slotSymbols.Length;index++)
			{
				GameObject obj							= m_slotSymbols[index];
				obj.SetActive(true);
				obj.GetComponent<UISprite>().spriteName	= names[index];
			}

			// STOPING must be set before _OnStopFinish, which returns early in any other state. It
			// finishes the stop within this call, so the callback runs before CallStop returns.
			m_state										= STATE_STOPING;

			//特殊处理,简化代码
			_OnStopFinish();
		}
		public override void		HandUp(int extraTime,int[] resultIds,Action finishCb)
		{
			if(m_state != STATE_SPIN_UP_ACC && m_state != STATE_SPINING)
			{
				return;
			}
            
			m_state										= STATE_HAND_UP;
			
			// Milliseconds, counted down by Update.
			m_handupTime								= extraTime;
			m_symbolId									= resultIds;
			m_finishCb									= finishCb;
			
			m_fakeSpin.speedUP							= 1.5f; //手动停的时候加速
		}

		#region 以下不该被使用
		public override void		DirectStop()
		{
			m_beDirectStop								= true;
		}
		public	void		SwitchStopTween(int index)
		{
		}
		#endregion

		private int			m_state							= STATE_NONE;

		private GameObject[]m_slotSymbols;
		private Action		m_finishCb;
		private TweenLine	m_stopTweenLine;
		
		private int[]		m_viewableIndex;

		private int[]		m_symbolId;
		private	int			m_handupTime;

		private bool		m_beDirectStop;
		
		private SpriteAnimation	m_fakeSpin;
	}
}
