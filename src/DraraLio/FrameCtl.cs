/*
 * Controls a win frame's sprite animation. Show toggles visibility and rewinds, pausing when
 * hidden. Play starts from frame 0 only when not already playing, so repeated calls don't restart
 * it.
 */
using DG.Tweening;
using UnityEngine;

namespace DraraLio
{
	public class FrameCtl : MonoBehaviour
	{

		public void Start ()
		{
			m_animation					= new SpriteAnimation(gameObject,17,string.Empty);
			gameObject.SetActive(false);
		}

		public void Show(bool beShow)
		{
			m_animation.SetBeginIndex(0);
			gameObject.SetActive(beShow);
			if( !beShow )m_animation.Pause();
		}
		public void Play()
		{
			if( m_animation.isPlaying )return;
			
			m_animation.SetBeginIndex(0);
			m_animation.Play(0,null);
		}
		
		public void Stop()
		{
			m_animation.Pause();
		}

		private SpriteAnimation m_animation;
	}
}
