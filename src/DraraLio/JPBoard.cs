/*
 * Jackpot board with two looks. ShowDefaultState shows the static background and hides and rewinds
 * the animated background and the fire. PlayEffect swaps to both animations from frame 0. The
 * animations are built in Start, so neither method works before it has run.
 */
using DG.Tweening;
using UnityEngine;

namespace DraraLio
{
	public class JPBoard : MonoBehaviour
	{
		public UISprite m_bg;
		public UISprite m_fire;
		public UISprite m_bgAnimaSrc;
		public UILabel m_value;
		
		private SpriteAnimation m_bgAnima;
		private SpriteAnimation m_fireAnima;
		public string curLabelText { get { return m_value.text; } }

		private void Start ()
		{
			m_bgAnima = new SpriteAnimation(m_bgAnimaSrc.gameObject, 22, "jpwin_");
			m_fireAnima = new SpriteAnimation(m_fire.gameObject, 22, "jpEffect_");
		}
		
		public void ShowDefaultState()
		{
			m_bg.gameObject.SetActive(true);
			m_bgAnimaSrc.gameObject.SetActive(false);
			m_bgAnima.Pause(); m_bgAnima.SetBeginIndex(0);
			m_fireAnima.Pause();
			m_fire.gameObject.SetActive(false);
		}
		
		public void SetJPValue(int jpValue)
		{
			m_value.text = jpValue.ToString();
		}
		
		public void PlayEffect()
		{
			m_bgAnima.SetBeginIndex(0); m_bgAnima.Play(0, null);
			m_bg.gameObject.SetActive(false);
			m_bgAnimaSrc.gameObject.SetActive(true);
			m_fire.gameObject.SetActive(true);
			m_fireAnima.SetBeginIndex(0); m_fireAnima.Play(0, null);
		}
	}
}
