/*
 * Plays full-screen transitions between game stages as coroutines scheduled with psJob.
 * BlackFadout fades a black cover in, runs cb1, fades it out and then runs cb2. Play closes a
 * cloth animation, fades in the title objects for the free or bonus game, runs cb1, reopens the
 * cloth and fades the titles out before cb2. Both share m_state, so a request made while a
 * transition is playing is ignored.
 */
namespace DraraLio 
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using igamingslib;

	public class TransStage : MonoBehaviour
	{
		const int STATE_READY = 0;
		const int STATE_PLAYING = 1;

		[SerializeField]private GameObject m_src;
		[SerializeField]private MGSpriteAnimationEx m_clothAnimation;
		[SerializeField]private GoAdaptorEx[] m_bonusGame;
		[SerializeField]private GoAdaptorEx[] m_freeGame;
		[SerializeField]private UISprite m_blackTrans;

		private void Start()
		{
			m_clothAnimation.Init();
		}
		private void _HideAll()
		{
			m_clothAnimation.gameObject.SetActive(false);
			foreach(var it in m_freeGame)
			{
				it.gameObject.SetActive(false);
			}
			foreach(var it in m_bonusGame)
			{
				it.gameObject.SetActive(false);
			}
			m_blackTrans.gameObject.SetActive(false);
		}
		public void BlackFadout(System.Action cb1, System.Action cb2) 
		{
			if(m_state != STATE_READY)
			{
				return;
			}
			_HideAll();
			m_state = STATE_PLAYING;

			psJob.AddJob(_blackTrans(cb1,cb2), true);
		}
        private IEnumerator _blackTrans(System.Action cb1, System.Action cb2)
		{
			m_blackTrans.gameObject.SetActive(true);

			GoAdaptor go = new GoAdaptor(m_blackTrans.gameObject);
			TweenLine tw = TweenLine.Get(true);
			tw.Reset();
			tw.PushTween(0, go, "alpha", 0, 1, 0, 1800, null, new double[][]{new double[]{0.5, -0.3}});
			tw.PushEnd();
			tw.Start(null, 1);
			while(tw.isPlaying)
			{
				yield return 0;
			}

			if(cb1 != null)
			{
				cb1();
			}

			tw = TweenLine.Get(true);
			tw.Reset();
			tw.PushTween(0, go, "alpha", 1f, 0, 0, 400);
			tw.PushEnd();
			tw.Start(null, 1);
			while(tw.isPlaying)
			{
				yield return 0;
			}
			// The state is reset before cb2 runs, so cb2 can start the next transition.
			m_state = STATE_READY;
			go.gameObject.SetActive(false);

			if(cb2 != null)
			{
				cb2();
			}
		}

		/// <summary>
		/// Defaults to STATE_READY (0) and returns to it only at the end of each coroutine.
		/// </summary>
		private int m_state;
		public void Play(bool freeGame, System.Action cb1, System.Action cb2)
		{
			if(m_state != STATE_READY)
			{
				return;
			}
			_HideAll();
			GoAdaptorEx[] targetGo = freeGame? m_freeGame : m_bonusGame; 
			psJob.AddJob(_play(targetGo, cb1, cb2), true);
		}
		private IEnumerator _play(GoAdaptorEx[] src, Action cb1, Action cb2)
		{
			foreach(var pt in src)
			{
				pt.gameObject.SetActive(false);
			}
			string[] frameNames = m_clothAnimation.frameNames;
			// The cloth frames are reversed here to close the cloth and reversed again in
			// _openCloth to open it, so each Play performs both reversals in turn.
			Array.Reverse(frameNames);
			m_clothAnimation.ResetAnimationFrames(frameNames);
			m_state = STATE_PLAYING;
			gameObject.SetActive(true);
			m_clothAnimation.SetBeginIndex(0);
			m_clothAnimation.Show(true);
			yield return 0;
			m_clothAnimation.Play(1, null, null);

			while(m_clothAnimation.isPlaying)
			{
				yield return 0;
			}
			yield return new waitTime(300);

			// Both title objects start invisible and fade in together; src needs at least two
			// entries, since src[0] and src[1] are tweened.
			foreach(var pt in src)
			{
				pt.gameObject.SetActive(true);
				pt.alpha = 0;
			}

			TweenLine tw = TweenLine.Get(true);
			tw.PushTween(0, src[0], "alpha", 0, 1, 0, 800);
			tw.PushTween(0, src[1], "alpha", 0, 1, 0, 800);
			tw.PushEnd();
			tw.Start(null, 1);
			while(tw.isPlaying)
			{
				yield return 0;
			}
			yield return new waitTime(800);
			if(cb1 != null)
			{
				cb1();
			}

			// Opening runs as its own job, so the titles begin fading out while the cloth is still
			// opening.
			psJob.AddJob(_openCloth(), true);

			yield return new waitTime(600);

			tw = TweenLine.Get(true);
			tw.PushTween(0, src[0], "alpha", 1, 0, 0, 800);
			tw.PushTween(0, src[1], "alpha", 1, 0, 0, 800);
			tw.PushEnd();
			tw.Start(null, 1);
			while(tw.isPlaying)
			{
				yield return 0;
			}

			m_state = STATE_READY;

			if(cb2 != null)
			{
				cb2();
			}
		}
		private IEnumerator _openCloth()
		{
			yield return new waitTime(400);
			string[] frameNames = m_clothAnimation.frameNames;
			Array.Reverse(frameNames);
			m_clothAnimation.ResetAnimationFrames(frameNames);
			m_clothAnimation.SetBeginIndex(0);
			// The cloth hides itself when the opening animation finishes.
			m_clothAnimation.Play(1, ()=>{m_clothAnimation.Show(false);}, null);
		}
	}
}
