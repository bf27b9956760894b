using UnityEngine;
using System.Collections;

/// <summary>
/// Shows a win as a banner by its odds (You Win, Big Win from 10 times the bet, Mega Win from
/// m_fMegaWinOdds) with the amount rolling up, then always calls bwCallBack_WhenBigWinEffectRunEnd. The
/// banner stays until HideAllEffect.
/// </summary>
public class AmazonStar_BigWinControl : MonoBehaviour
{
    public delegate void bwCallBack(bool isFromScatter);
    public bwCallBack bwCallBack_WhenBigWinEffectRunEnd;

    public AmazonStar_GlobalResource m_GlobalResource;
    public GameObject m_Group;
    public GameObject m_YouWin;
    public GameObject m_BigWin;
    public GameObject m_MegaWin;
    public UILabel m_labelOfWin;
    public float m_fMegaWinOdds = 30f;
    public float m_fNumberRunTime = 2f;

    public bool m_isBigWinShowing = false;

    public IEnumerator StartEffect(int win, float odds, bool isFromScatter, float delay = 0)
    {
        yield return new WaitForSeconds(delay);

        m_isBigWinShowing = true;
        m_Group.SetActive(true);
        m_YouWin.SetActive(odds < 10f);
        m_BigWin.SetActive(odds >= 10f && odds < m_fMegaWinOdds);
        m_MegaWin.SetActive(odds >= m_fMegaWinOdds);

        AmazonStar_SoundMgr sound = m_GlobalResource.SoundManager;
        sound.Play(odds >= m_fMegaWinOdds ? sound._winRank_MegaWin : odds >= 10f ? sound._winRank_BigWin : sound._winRank_YouWin);
        sound.Play(sound._bigWinNumberRun);
        for (float t = 0f; t < m_fNumberRunTime; t += Time.deltaTime)
        {
            m_labelOfWin.text = ((int)(win * t / m_fNumberRunTime)).ToString();
            yield return null;
        }
        m_labelOfWin.text = win.ToString();
        sound.Play(sound._bigWinNumberRunLast);
        Debug.Log("BigWin : " + win + " (x" + odds + ")");

        if (bwCallBack_WhenBigWinEffectRunEnd != null)
        {
            bwCallBack_WhenBigWinEffectRunEnd(isFromScatter);
        }
    }

    public void HideAllEffect()
    {
        m_isBigWinShowing = false;
        m_Group.SetActive(false);
    }
}
