using UnityEngine;

/// <summary>
/// A pooled fish: swims with its swim clip, and on death plays its get clip, fades out and is handed back to
/// OK2_AllFishMgr for despawning.
/// </summary>
public class OK2_fishHnd : MonoBehaviour
{
	public delegate void cbFunc();

	[System.Serializable]
	public class AniInfo
	{
		// Frame range in the atlas; both 0 plays the whole atlas
		public int StartIndex;
		public int EndIndex;
		public int FPS = 12;
	}

	/// <summary>
	/// Who won the fish and what: the fort, its odds and win, and where the score and coins fly.
	/// </summary>
	public class scoreInfo
	{
		public int BarrelID;
		public int Odds;
		public int Score;
		public Vector3 v3ToGetten;
		public Vector3 v3ToPos;
		public OK2_fortHnd hitFort;
	}

	public iG_UISpriteAnimation m_AniScript;
	public UIAtlas m_atlas_swim;
	public UIAtlas m_atlas_get;
	public UIAtlas m_atlas_toBig;
	public AniInfo m_aniInfo_Swim = new AniInfo();
	public AniInfo m_aniInfo_Get = new AniInfo();
	public AniInfo m_aniInfo_ToBig = new AniInfo();

	[HideInInspector]
	public ControlManager.sFishStatus m_fishInfo;
	[HideInInspector]
	public scoreInfo m_scoreInfo;

	protected readonly int DEF_FISH_DEPTH = 10;
	protected readonly int DEF_FISH_DIE_DEPTH = 20;
	private readonly float DEF_FADE_TIME = 0.3f;

	protected bool m_bLife;
	protected Transform m_tf;
	private cbFunc m_cbDie;

	public bool isLife
	{
		get { return m_bLife; }
	}

	protected virtual void Awake()
	{
		m_tf = transform;
		m_scoreInfo = new scoreInfo();
	}

	public virtual void init(int iMainScriptID, int FishKind, bool bDontDel)
	{
		m_bLife = true;
		m_cbDie = null;
		m_tf.localScale = Vector3.one;
		m_AniScript.sprite.alpha = 1f;
		m_AniScript.sprite.depth = DEF_FISH_DEPTH;
		Swim();
	}

	public virtual void Swim()
	{
		_setAniInfo(m_atlas_swim, m_aniInfo_Swim);
		m_AniScript.loop = true;
		m_AniScript.callWhenFinished = null;
	}

	public void setPosition(Vector3 v3Now, Vector3 v3Next)
	{
		m_tf.localPosition = v3Now;
		OK2_GlobalResource.Instance.PathMgr.setDXY(gameObject, v3Now, v3Next);
	}

	/// <summary>
	/// Plays the get clip once, then fades out; dieRightNow skips both.
	/// </summary>
	public virtual void Die(cbFunc callback = null, bool dieRightNow = false)
	{
		if (!m_bLife) { return; }
		m_bLife = false;
		m_cbDie = callback;
		m_AniScript.sprite.depth = DEF_FISH_DIE_DEPTH;
		if (dieRightNow)
		{
			_beGotten(true);
			return;
		}
		_setAniInfo(m_atlas_get, m_aniInfo_Get);
		m_AniScript.loop = false;
		m_AniScript.callWhenFinished = _onGetOnce;
	}

	private void _onGetOnce()
	{
		_beGotten(false);
	}

	protected virtual void _beGotten(bool dieRightNow = false)
	{
		if (dieRightNow)
		{
			_onFadeOut();
			return;
		}
		TweenAlpha.Begin(m_AniScript.gameObject, DEF_FADE_TIME, 0f).SetOnFinished(_onFadeOut);
	}

	private void _onFadeOut()
	{
		if (m_cbDie != null)
		{
			m_cbDie();
			m_cbDie = null;
		}
		setCanClear();
	}

	/// <summary>
	/// Plays the grow clip once, then calls onDone.
	/// </summary>
	protected void _ToBig(iG_UISpriteAnimation.cbFunc onDone)
	{
		_setAniInfo(m_atlas_toBig, m_aniInfo_ToBig);
		m_AniScript.loop = false;
		m_AniScript.callWhenFinished = onDone;
	}

	protected void _setAniInfo(UIAtlas atlas, AniInfo info)
	{
		m_AniScript.atlas = atlas;
		m_AniScript.m_iStartIndex = info.StartIndex;
		m_AniScript.m_iEndIndex = info.EndIndex;
		m_AniScript.framesPerSecond = info.FPS;
		m_AniScript.ResetToBeginning(false);
		m_AniScript.enabled = true;
	}

	/// <summary>
	/// The death show is over: the fish goes back to the pool.
	/// </summary>
	public void setCanClear()
	{
		OK2_GlobalResource.Instance.AllFishMgr.clearFish(this);
	}
}
