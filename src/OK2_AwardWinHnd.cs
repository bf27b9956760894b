using UnityEngine;

/// <summary>
/// A fort's win panel under its award banners: the banner's title, the fish and the win, until it fades out.
/// </summary>
public class OK2_AwardWinHnd : MonoBehaviour
{
	public UISprite m_sptTitle;
	public UISprite m_sptFish;
	public UILabel m_txtWin;

	private readonly float DEF_FADE_TIME = 0.2f;
	private readonly string DEF_TITLE_PREFIX = "AwardWin_";
	private readonly string DEF_FISH_PREFIX = "Fish_";

	public void init()
	{
		gameObject.SetActive(false);
	}

	public void clear()
	{
		init();
	}

	public void showAwardWin(OK2_AwardMsgCtrl.AwardMsgType type, int win, int fishType)
	{
		gameObject.SetActive(true);
		m_txtWin.alpha = 1f;
		m_txtWin.text = iG_RatioCtrl.Instance.CreditToCent(win) + string.Empty;
		m_sptTitle.spriteName = DEF_TITLE_PREFIX + type;
		m_sptFish.spriteName = DEF_FISH_PREFIX + fishType;
	}

	public void fadeOut()
	{
		if (gameObject.activeInHierarchy)
		{
			TweenAlpha.Begin(m_txtWin.gameObject, DEF_FADE_TIME, 0f).SetOnFinished(init);
		}
	}
}
