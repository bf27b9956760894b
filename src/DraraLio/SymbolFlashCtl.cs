/*
 * Wraps a cell's overlay sprite to show either a static dark cover or a one-shot white flash.
 * PlayFlash builds a two-segment alpha tween and registers _Update with Call so the tween advances
 * on each tick. _Update unregisters itself once the tween stops, and _OnFlashFinish hides the
 * sprite and runs the caller's callback.
 */
namespace DraraLio
{
	using UnityEngine;

	public class SymbolFlashCtl
	{
		private GoAdaptor m_src;
		private TweenLine m_tw = new TweenLine(false);

		private System.Action m_cb;

		public SymbolFlashCtl(GameObject go)
		{
			m_src = new GoAdaptor(go);
			m_tw = new TweenLine(false);
			Show(false);
		}
		private static readonly Color DARK_COLOR = new Color(0, 0, 0);
		private static readonly float DARK_ALPHA = 0.80784314f;
		public void Show(bool beShow)
		{
			m_src.gameObject.SetActive(beShow);
			// Hiding also stops the tween, so a flash still playing ends when the sprite is
			// hidden.
			if(!beShow)
			{
				m_tw.Stop();
			}
		}

		public void SetDark(bool beDark)
		{
			UISprite sprite = m_src.gameObject.GetComponent<UISprite>();
			if(beDark)
			{
				sprite.color = DARK_COLOR;

				sprite.alpha = DARK_ALPHA;

				m_tw.Reset();
				Show(true);
			}
			else
			{
				Show(false);
			}
		}

		public void PlayFlash(System.Action flashFinishCb)
		{
			Show(true);
			m_src.gameObject.GetComponent<UISprite>().color = Color.white;
			m_tw.Reset();
			// Alpha rises from 0.2 to 1 in the first segment and falls back to 0 in the second,
			// which starts where the first ends.
			m_tw.PushTween(0, m_src, "alpha", 0.2, 1, 0, 200);
			m_tw.PushTween(0, m_src, "alpha", 1.0, 0, 200, 400);
			m_tw.PushEnd();
			m_tw.Start(_OnFlashFinish, 2);
			m_cb = flashFinishCb;
			Call.instance.AddUpdate(_Update, 0, null);
		}
		private void _Update(ICallItem item)
		{
			if(m_tw.isPlaying)
			{
				m_tw.Update(item.passTime/1000f);
			}
			else
			{
				Call.instance.Remove(_Update);
			}
		}
		private void _OnFlashFinish()
		{
			Show(false);
			if(m_cb != null)
			{
				m_cb();
			}
		}
	}
}
