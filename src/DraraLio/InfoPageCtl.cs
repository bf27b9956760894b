/*
 * Slides the info panel in from the left while fading it in, advancing the tween from a Call
 * update hook rather than a MonoBehaviour. PlayShow runs only in READY and moves to PLAY_SHOW. The
 * state returns to READY when the tween ends or the panel is hidden. The finish callback fires
 * only if the slide completed with no hide in between.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraraLio
{
	public class InfoPageCtl
	{
		public	const		int				STATE_NONE						= 0;
		public	const		int				STATE_READY						= 1;
		public	const		int				STATE_PLAY_SHOW					= 2;
		
		public bool isActive { get { return m_src.gameObject.activeSelf; } }
		
		private	GoAdaptor		m_src;
		private	int				m_state							= STATE_NONE;
		
		private TweenLine		m_tw;
		private float			m_originalX;
		private Action			m_showFinishCb;

		public InfoPageCtl()
		{
			m_state											= STATE_NONE;
			
			m_src = new GoAdaptor(GameObject.Find("Panel180_Info"));
			m_originalX = m_src.x;
			
			m_tw											= new TweenLine(false); 
			
			Show(false);
			
			m_state											= STATE_READY;
		}

		public void Show(bool beShow)
		{
			m_src.gameObject.SetActive(beShow);
			if( !beShow )
			{
				m_tw.Reset();
				m_state = STATE_READY;
			}
		}

		public void PlayShow(Action finishCb)
		{
			if( m_state != STATE_READY )return;
			
			Show(true);
			m_showFinishCb = finishCb;
			
			m_tw.Reset();
			// Restoring the recorded x first keeps an interrupted slide from shifting the start
			// point by its partial offset.
			m_src.x = m_originalX;
			m_tw.PushTween(0,m_src,"x",m_src.x-1200,m_src.x,0,800,null,new double[][]{new double[]{0.01,-0.5},new double[]{0.75,0.29},new double[]{0.9,0.08}});
			m_tw.PushTween(0,m_src,"alpha",0,1,0,500,null,null);
			m_tw.PushEnd();
			m_tw.Start(_OnPlayShowFinish,1);
			
			Call.instance.AddUpdate(_OnUpdate);
			
			m_state											= STATE_PLAY_SHOW;
		}
		private void _OnPlayShowFinish()
		{
			if( m_state != STATE_PLAY_SHOW )return;
			m_state = STATE_READY;
			
			if(m_showFinishCb != null)
			{
				m_showFinishCb();
			}
		}
		private void _OnUpdate(ICallItem item)
		{
			if( m_tw.isPlaying )
			{
				// passTime is divided by 1000 before the tween sees it; once the tween stops, the
				// hook removes itself.
				m_tw.Update(item.passTime/1000.0f);
			}
			else
			{
				Call.instance.Remove(_OnUpdate);
			}
		}

		public void PlayHide(bool bePlaySound)
		{
			m_state											= STATE_READY;
			
			Show(false);
		}
	}
}
