/*
 * Controls one reel cell: it owns a fake spin controller driven every frame and the win effects
 * shown over that cell. Start builds seven sprite animations, a flash overlay and the spin
 * controller, so the other methods need Start to have run first. The play methods do nothing while
 * the cell is rolling; otherwise they clear earlier effects, record the current symbol and raise
 * bePlayingEffect, which their finish callbacks lower again, so callers can poll it to wait for an
 * effect to end. Full-cell animations hide the spin panel so they replace the symbol, while the
 * line flash plays over it.
 */
using UnityEngine;
using igamingslib;
using DraraLio;

namespace DraraLio
{
	internal class SpinCtlState
	{
		public const int STATE_NONE = 0;
		public const int STATE_READY = 1;
		public const int STATE_SPIN = 2;
		public const int STATE_STOPABLE = 3;
		public const int STATE_HAND_UP = 4;
		public const int STATE_STOPING = 5;
		public const int STATE_FIN = 6;
	}

	internal class SlotCtl : MonoBehaviour
	{
		[SerializeField]
		private UISprite m_bonusAnimationSprite;

		[SerializeField]
		private UIAtlas[] m_bonusAnimationAtlas;

		[SerializeField]
		private UISprite m_feature1LeftAnimationSprite;

		[SerializeField]
		private UISprite m_feature1RightAnimationSprite;

		[SerializeField]
		private UISprite m_feature2LeftAnimationSprite;

		[SerializeField]
		private UISprite m_feature2RightAnimationSprite;

		[SerializeField]
		private UISprite m_freeLeftAnimationSprite;

		[SerializeField]
		private UISprite m_freeRightAnimationSprite;

		[SerializeField]
		private UISprite m_flashSprite;

		[SerializeField]
		private GameObject m_spinPanel;

		[SerializeField]
		private GameObject[] m_slotSymbols;

		[SerializeField]
		private UISprite m_fakeSpinSprite;

		private FakeSpinCtl m_spinCtl;
		private SymbolFlashCtl m_flashCtl;
		private bool m_bePlayingEffect;
		private int m_playSymbolId;

		private SpriteAnimation m_bonusAnimationCtl;
		private SpriteAnimation m_feature1LeftAnimationCtl;
		private SpriteAnimation m_feature1RightAnimationCtl;
		private SpriteAnimation m_feature2LeftAnimationCtl;
		private SpriteAnimation m_feature2RightAnimationCtl;
		private SpriteAnimation m_freeLeftAnimationCtl;
		private SpriteAnimation m_freeRightAnimationCtl;

		/// <summary>
		/// Holds every sprite animation so ClearAllEffect and SetSymbolDark can hide them in one
		/// loop; a new animation must be added here to be cleared with the rest.
		/// </summary>
		private SpriteAnimation[] m_animationCtl;

		private void Start()
		{
			m_bonusAnimationCtl = new SpriteAnimation(m_bonusAnimationSprite.gameObject, 12, null);
			m_feature1LeftAnimationCtl = new SpriteAnimation(m_feature1LeftAnimationSprite.gameObject, 10, null);
			m_feature1LeftAnimationCtl.namePrefix  = "feature1_01_";
			m_feature1RightAnimationCtl = new SpriteAnimation(m_feature1RightAnimationSprite.gameObject, 10, null);
			m_feature1RightAnimationCtl.namePrefix  = "feature1_02_";
			m_feature2LeftAnimationCtl = new SpriteAnimation(m_feature2LeftAnimationSprite.gameObject, 10, null);
			m_feature2LeftAnimationCtl.namePrefix  = "feature2_1_";
			m_feature2RightAnimationCtl = new SpriteAnimation(m_feature2RightAnimationSprite.gameObject, 10, null);
			m_feature2RightAnimationCtl.namePrefix  = "feature2_2_";
			m_freeLeftAnimationCtl = new SpriteAnimation(m_freeLeftAnimationSprite.gameObject, 8, null);
			m_freeLeftAnimationCtl.namePrefix = "free girl";
			m_freeRightAnimationCtl = new SpriteAnimation(m_freeRightAnimationSprite.gameObject, 8, null);
			m_freeRightAnimationCtl.namePrefix = "free man";

			m_animationCtl = new SpriteAnimation[]
			{ 
				m_bonusAnimationCtl,
				m_feature1LeftAnimationCtl,
				m_feature1RightAnimationCtl,
				m_feature2LeftAnimationCtl,
				m_feature2RightAnimationCtl,
				m_freeLeftAnimationCtl,
				m_freeRightAnimationCtl
			};

			foreach(var item in m_animationCtl)
			{
				item.Show(false);
			}

			m_flashCtl = new SymbolFlashCtl(m_flashSprite.gameObject);

			// The panel tween moves the spin panel's y from one unit below its current value back
			// to it, and is handed to FakeSpinCtl together with the symbol objects and the fake
			// spin sprite.
			GoAdaptor go = new GoAdaptor(m_spinPanel);
			TweenLine tw = new TweenLine(false);
			tw.PushTween(0, go, "y", go.y-1, go.y, 0, 1);
			tw.PushEnd();
			m_spinCtl = new FakeSpinCtl(m_slotSymbols, m_fakeSpinSprite.gameObject, "fakeSpin_", tw, new int[]{1});
		}

		public bool bePlayingEffect
		{
			get{return m_bePlayingEffect;}
		}

		private void Update()
		{
			// m_spinCtl stays null until Start runs, so frames before that skip the update.
			if(m_spinCtl != null)
			{
				m_spinCtl.Update(Time.deltaTime);
			}
		}

		/// <summary>
		/// Exposes the fake spin controller through the SpinCtl type, which SlotMgt uses to spin,
		/// stop and query this cell.
		/// </summary>
		public SpinCtl spinCtl
		{
			get{return m_spinCtl;}
		}

		/// <summary>
		/// Returns the cell to its plain state: animations and flash hidden, dark overlay removed,
		/// flag cleared and the spin panel shown again. While the cell is rolling, SetSymbolDark
		/// returns early and the overlay is left as it is.
		/// </summary>
		public void ClearAllEffect()
		{
			foreach(var item in m_animationCtl)
			{
				item.Show(false);
			}
			m_flashCtl.Show(false);

			SetSymbolDark(false);

			m_bePlayingEffect = false;

			m_spinPanel.SetActive(true);
		}

		/// <summary>
		/// Setting or removing the dark overlay also hides every animation and clears
		/// bePlayingEffect, so darkening a cell cancels any effect it was playing.
		/// </summary>
		public void SetSymbolDark(bool beDark)
		{
			if(m_spinCtl.isRolling)
			{
				return;
			}
			foreach(var item in m_animationCtl)
			{
				item.Show(false);
			}

			m_flashCtl.SetDark(beDark);

			m_spinPanel.SetActive(true);

			m_bePlayingEffect = false;
		}

		public void PlayLineSymbolAnimation()
		{
			if(m_spinCtl.isRolling)
			{
				return;
			}
			// The dark overlay and the flash share the same sprite, so the overlay is removed
			// first and PlayFlash then turns the sprite white.
			SetSymbolDark(false);
			
			m_playSymbolId = m_spinCtl.curSymbolId;
			m_bePlayingEffect = true;
			m_flashCtl.Show(true);
			m_flashCtl.PlayFlash(_OnFlashSymbolFinish);
		}

		/// <summary>
		/// Runs when the flash tween finishes: it ends the effect and hides the overlay sprite.
		/// </summary>
		private void _OnFlashSymbolFinish()
		{
			m_bePlayingEffect = false;
			m_flashCtl.Show(false);
		}

		public void PlayFeature1SymbolAnimation()
		{
			if(m_spinCtl.isRolling)
			{
				return;
			}
			ClearAllEffect();


			m_spinPanel.SetActive(false);

			m_playSymbolId = m_spinCtl.curSymbolId;
			m_bePlayingEffect = true;

			// The MAN symbol plays the right-side animation and the feature 1 symbol the left; for
			// any other symbol no animation is started.
			switch(m_spinCtl.curSymbolId)
			{	
				case (int)spin.GetWin.eSymbolId.MAN:
					m_feature1RightAnimationCtl.Show(true);
					m_feature1RightAnimationCtl.SetBeginIndex(0);
					m_feature1RightAnimationCtl.Play(1, ()=>{m_bePlayingEffect = false;});
				break;
				case (int)spin.GetWin.eSymbolId.FEATURE1_FEATURE1:
					m_feature1LeftAnimationCtl.Show(true);				
					m_feature1LeftAnimationCtl.SetBeginIndex(0);
					m_feature1LeftAnimationCtl.Play(1, ()=>{m_bePlayingEffect = false;});
				break;
			}
			
		}
		public void PlayFeature2SymbolAnimation()
		{
			if(m_spinCtl.isRolling)
			{
				return;
			}
			ClearAllEffect();


			m_spinPanel.SetActive(false);

			m_playSymbolId = m_spinCtl.curSymbolId;
			m_bePlayingEffect = true;

			// Uses the same split as the feature 1 animation, with the feature 2 symbol on the
			// left and MAN on the right.
			switch(m_spinCtl.curSymbolId)
			{
				case (int)spin.GetWin.eSymbolId.MAN:
					m_feature2RightAnimationCtl.Show(true);
					m_feature2RightAnimationCtl.SetBeginIndex(0);
					m_feature2RightAnimationCtl.Play(1, ()=>{m_bePlayingEffect = false;});
				break;
				case (int)spin.GetWin.eSymbolId.FEATURE2_FEATURE2:
					m_feature2LeftAnimationCtl.Show(true);				
					m_feature2LeftAnimationCtl.SetBeginIndex(0);
					m_feature2LeftAnimationCtl.Play(1, ()=>{m_bePlayingEffect = false;});
				break;
			}
			
		}
		public void PlayFreeSymbolAnimation()
		{
			if(m_spinCtl.isRolling)
			{
				return;
			}

			ClearAllEffect();


			m_spinPanel.SetActive(false);

			m_playSymbolId = m_spinCtl.curSymbolId;
			m_bePlayingEffect = true;
			
			switch(m_spinCtl.curSymbolId)
			{
				case (int)spin.GetWin.eSymbolId.MAN:
					m_freeRightAnimationCtl.Show(true);
					m_freeRightAnimationCtl.SetBeginIndex(0);
					m_freeRightAnimationCtl.Play(1, ()=>{m_bePlayingEffect = false;});
				break;
				case (int)spin.GetWin.eSymbolId.FREE_FREE:
					m_freeLeftAnimationCtl.Show(true);				
					m_freeLeftAnimationCtl.SetBeginIndex(0);
					m_freeLeftAnimationCtl.Play(1, ()=>{m_bePlayingEffect = false;});
				break;
			}
		}

		public void PlayBonusAnimation()
		{
			if(m_spinCtl.isRolling)
			{
				return;
			}

			m_playSymbolId = m_spinCtl.curSymbolId;

			ClearAllEffect();


			m_bePlayingEffect = true;

			// The bonus animation runs in two parts on one sprite. The shared intro comes from
			// atlas 0; its finish callback then picks a second clip by spin result: JP_MATCH_JP
			// uses atlas 1, JP_MATCH_BONUS atlas 2 and JP_MATCH_FEATUTE atlas 3, so
			// m_bonusAnimationAtlas needs four entries. Only the second clip's callback lowers
			// bePlayingEffect.
			m_bonusAnimationSprite.atlas = m_bonusAnimationAtlas[0];
			m_bonusAnimationCtl.namePrefix = "BonusGame_";
			m_bonusAnimationCtl.SetBeginIndex(0);

			m_spinPanel.SetActive(false);
			m_bonusAnimationCtl.Show(true);
			m_bonusAnimationCtl.Play(1, ()=>
				{
					switch(MG_GameApp.instance.m_cmdMainSpinAck.m_result)
					{
						case spin.GetWin.eResult.JP_MATCH_JP:
							m_bonusAnimationSprite.atlas = m_bonusAnimationAtlas[1];
							m_bonusAnimationCtl.namePrefix = "b1_";
							m_bonusAnimationCtl.SetBeginIndex(0);
							m_bonusAnimationCtl.Play(1, ()=>{m_bePlayingEffect = false;});
						break;
						case spin.GetWin.eResult.JP_MATCH_BONUS:
							m_bonusAnimationSprite.atlas = m_bonusAnimationAtlas[2];
							m_bonusAnimationCtl.namePrefix = "b2_";
							m_bonusAnimationCtl.SetBeginIndex(0);
							m_bonusAnimationCtl.Play(1, ()=>{m_bePlayingEffect = false;});
						break;
						case spin.GetWin.eResult.JP_MATCH_FEATUTE:
							m_bonusAnimationSprite.atlas = m_bonusAnimationAtlas[3];
							m_bonusAnimationCtl.namePrefix = "b3_";
							m_bonusAnimationCtl.SetBeginIndex(0);
							m_bonusAnimationCtl.Play(1, ()=>{m_bePlayingEffect = false;});
						break;
					}
				});
		
		} 
	}
}
