/*
 * Animates a two-stage frame. Play1 loops a scale pulse on this object's sprite. Play2 starts a
 * coroutine job that fades and zooms the second sprite in, then loops a pulse on it. Play3 cancels
 * that job and blows the second sprite up to 6x while fading it out. Stop halts the job and both
 * tweens; Show(false) also hides both sprites. Show(true) changes nothing, since the Play methods
 * activate what they use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace DraraLio 
{
	public class ListenFrame : MonoBehaviour
	{
		private UISprite m_play1Sprite;
		[SerializeField] private UISprite m_play2Sprite;
		
		private GoAdaptor m_go1;
		private SpriteAnimation m_play2Anim;
		private TweenLine m_tw;
		private TweenLine m_tw2;
		
		private psJob m_play2Job;
		
		private const int STATE_NONE = 0;
		private const int STATE_READY = 1;
		private const int STATE_PLAYING = 2;
		
		public ListenFrame ()
		{
		}

		private void Start ()
		{
			m_play1Sprite = gameObject.GetComponent<UISprite>();
			m_go1 = new GoAdaptor(m_play1Sprite.gameObject);
			m_play2Anim = new SpriteAnimation(m_play2Sprite.gameObject, 14, null);
			m_tw = new TweenLine(true);
			m_tw2 = new TweenLine(true);
			
			Show(false);
		}
		
		/// <summary>
		/// Adds a child copy of the sprite one depth below it, black at 180/255 alpha (about 71%)
		/// and offset 4 right and 3 down, as a drop shadow.
		/// </summary>
		private void _AddShadown(GameObject src)
		{
			UISprite sp = src.GetComponent<UISprite>();
			UISprite shadow = NGUITools.AddSprite(src, sp.atlas, sp.spriteName);
			shadow.gameObject.name = "shadow";
			shadow.depth = sp.depth-1;
			shadow.width = sp.width;
			shadow.height = sp.height;
			shadow.color = new Color(0,0,0,180/255f);
			Vector3 pos = shadow.gameObject.transform.localPosition;
			pos.x = 4;
			pos.y = -3;
			shadow.gameObject.transform.localPosition = pos;
			shadow.gameObject.SetActive(true);
		}

		public void Show(bool beShow)
		{
			if(!beShow)
			{
				Stop();
				m_play1Sprite.gameObject.SetActive(false);
				m_play2Sprite.gameObject.SetActive(false);
			}
		}
		
		public void Play1()
		{
			m_play1Sprite.gameObject.SetActive(true);
			m_tw.Reset();
			m_tw.PushTween(0,m_go1,"scale",1,1.12,0,200,null,new double[][]{new double[]{0.4,0.4}});
			m_tw.PushTween(0,m_go1,"scale",1.12,1,200,400,null,new double[][]{new double[]{0.6,-0.4}});
			m_tw.PushEnd();
			// A count of 0 loops the pulse until Stop.
			m_tw.Start(null,0);
		}
		
		public void Play2()
		{
			// The job handle is kept so Stop and Play3 can cancel the coroutine.
			m_play2Job = psJob.AddJob(_Play2(), true);
		}
		
		IEnumerator _Play2()
		{
			m_play2Sprite.gameObject.SetActive(true);
			m_play2Anim.SetBeginIndex(0);
			m_play2Anim.Play(0, null);
			m_tw2.Reset();
			m_tw2.PushTween(0,m_play2Anim.goAdaptor,"alpha",0,1,0,200,null,null);
			m_tw2.PushTween(0,m_play2Anim.goAdaptor,"scale",2,1,0,200,null,null);
			m_tw2.PushEnd();
			m_tw2.Start(null,1);
			
			while(m_tw2.isPlaying) 
            {
                yield return null; 
            }
			
			m_tw2.Reset();
			m_tw2.PushTween(0,m_play2Anim.goAdaptor,"scale",1,1.15,0,200,null,new double[][]{new double[]{0.8,0.1}});
			m_tw2.PushTween(0,m_play2Anim.goAdaptor,"scale",1.15,1,200,400,null,new double[][]{new double[]{0.2,-0.1}});
			m_tw2.PushEnd();
			m_tw2.Start(null,0);
		}
		
		
		public void Stop()
		{
			m_play2Anim.Pause();
			psJob.RemoveJob(m_play2Job);
			m_tw.Stop();
			m_tw2.Stop();
		}
		
		public void Play3()
		{
			// Removing the job first stops _Play2 from resetting m_tw2 and replacing these tweens
			// with its loop.
			psJob.RemoveJob(m_play2Job);
			m_tw2.Reset();
			// Scaling starts from the current scale, so the blow-up continues from wherever the
			// pulse was.
			m_tw2.PushTween(0,m_play2Anim.goAdaptor,"scale",m_play2Anim.goAdaptor.scale,6,0,400,null,null);
			m_tw2.PushTween(0,m_play2Anim.goAdaptor,"alpha",1,0,0,400,null,null);
			m_tw2.PushEnd();
			m_tw2.Start(null,1);
		}
	}
}
