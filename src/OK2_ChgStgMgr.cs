/*
 * Handles stage changes by swapping the background texture from m_arrBgImg and fading a foreground
 * animation sprite and a logo in or out with TweenAlpha. fadeInFG activates both at alpha 0 and
 * tweens them to 1. fadeOutFg tweens them from 1 to 0, and when it finishes it runs clear through
 * m_cbClear, before any caller callback, which rewinds the tweens and hides both objects.
 * Callbacks hang only on the foreground tween's finish event; the logo tween runs alongside it
 * with the same duration.
 */
using UnityEngine;

public class OK2_ChgStgMgr : MonoBehaviour {
	
	public UITexture m_sptBg;
	public Texture[] m_arrBgImg;
	public iG_UISpriteAnimation m_aniFg;
	public UITexture m_sptLogo;

	private UISprite m_sptFg;

	private TweenAlpha m_twAlphaFg;
	private TweenAlpha m_twAlphaLogo;
	
	private EventDelegate m_cbClear;
	
	private readonly float DEF_FG_FADE_IN_TIME = 2f;
	private readonly float DEF_FG_FADE_OUT_TIME = 2f;

	void Awake() 
	{
		if( m_sptBg == null )
		{
			Debug.LogError( "UISprite m_sptBg is null" );
		}

		if( m_arrBgImg.Length == 0 )
		{
			Debug.LogError( "m_arrBgImg len = 0" );
		}

		if( m_aniFg == null )
		{
			Debug.LogError( "iG_UISpriteAnimation m_aniFg is null" );
		}

		if( m_sptLogo == null )
		{
			Debug.LogError( "UISprite m_sptLogo" );
		}
		// Awake must run before init or any fade, since they all use the sprite taken from the
		// animation here.
		m_sptFg = m_aniFg.sprite;

		{
			GameObject go = m_aniFg.transform.parent.gameObject;
			if( !go.activeInHierarchy )
			{
				go.SetActive( true );
			}
		}

		// Built once so that fadeOutFg can add the same delegate again after each Clear of the
		// finish list.
		m_cbClear = new EventDelegate( clear );
	}

	// Use this for initialization
	void Start () 
	{
		this.enabled = false;
	}

	#region Public Method

	public void init() 
	{
		m_sptFg.alpha = 0f;
		m_sptLogo.alpha = 0f;
		if( m_sptFg != null )
		{
			m_sptFg.gameObject.SetActive( false );
		}
		if( m_sptLogo != null )
		{
			m_sptLogo.gameObject.SetActive( false );
		}
	}

	public void clear() 
	{
		_resetAlpha();
		
		init();
	}
	
	public void chgBG( int index )
	{
		// index must be within m_arrBgImg. The texture is reassigned only when it differs from the
		// current one.
		if( m_sptBg.mainTexture != m_arrBgImg[ index ] )
		{
			m_sptBg.mainTexture = m_arrBgImg[ index ];
		}
	}

	public void fadeInFG( EventDelegate cb = null ) 
	{
		// Stops and rewinds any earlier tweens so an interrupted fade does not keep driving alpha
		// against the new one.
		_resetAlpha();

		m_sptFg.alpha = 0f;
		m_sptLogo.alpha = 0f;
		m_sptFg.gameObject.SetActive( true );
		m_sptLogo.gameObject.SetActive( true );

		m_twAlphaFg = TweenAlpha.Begin( m_sptFg.gameObject, DEF_FG_FADE_IN_TIME, 1f );
		m_twAlphaLogo = TweenAlpha.Begin( m_sptLogo.gameObject, DEF_FG_FADE_IN_TIME, 1f );

		// TweenAlpha.Begin can return a tween already on the object, so old finish callbacks are
		// dropped before the new one is added.
		m_twAlphaFg.onFinished.Clear();
		if( cb != null )
		{
			m_twAlphaFg.onFinished.Add( cb );
		}

		OK2_GlobalResource.Instance.FortMgr.closeTagtList();
	}
	
	public void fadeOutFg( EventDelegate cb = null ) 
	{
		_resetAlpha();
		
		m_sptFg.alpha = 1f;
		m_sptLogo.alpha = 1f;
		
		m_twAlphaFg = TweenAlpha.Begin( m_sptFg.gameObject, DEF_FG_FADE_OUT_TIME, 0f );
		m_twAlphaLogo = TweenAlpha.Begin( m_sptLogo.gameObject, DEF_FG_FADE_OUT_TIME, 0f );

		m_twAlphaFg.onFinished.Clear();

		m_twAlphaFg.onFinished.Add( m_cbClear );
		
		if( cb != null )
		{
			m_twAlphaFg.onFinished.Add( cb );
		}
	}

	#endregion // Public Method

	#region Private Method

	private void _resetAlpha()
	{
		if( m_twAlphaFg != null )
		{
			m_twAlphaFg.enabled = false;
			m_twAlphaFg.ResetToBeginning();
		}

		if( m_twAlphaLogo != null )
		{
			m_twAlphaLogo.enabled = false;
			m_twAlphaLogo.ResetToBeginning();
		}
	}

	#endregion // Private Method
}
