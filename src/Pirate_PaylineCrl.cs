/*
 * Presents the wins of a finished spin on the board. registerStopPlates records the symbol id of
 * each cell, the winning lines and the winning cells. showWinLine then starts a coroutine that
 * keeps flashing the lines and then the winning cells: it grays the normal icons, shows the lines,
 * pauses, and shows them again with frames, plates and wild or bonus animations. After that it
 * either hands over to the bonus animation and stops, or hides everything and loops. Sounds play
 * only on the first pass, which ends by setting the finish flag, and clear stops the loop and
 * resets every visual and list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/* 中奖线管理脚本 */

public class Pirate_PaylineCrl : MonoBehaviour
{
    /// <summary>
    /// Symbol ids compared with entries of m_vecFinalEndIndex; the bonus id also indexes the
    /// win-symbol sound table in showBonusAnim.
    /// </summary>
    private const int SYMBOL_WILD = 11;
    private const int SYMBOL_BONUS = 13;

    public List<GameObject> m_lines; //20條win線
    public List<UISprite> m_icon_normal; //25個normal符號
    public List<GameObject> m_icon_win; //30個win符號

    public List<GameObject> m_frames; //15個框
    public List<UISprite> m_plates; //15個圖 沒中獎則無顯示
    public List<iG_UISpriteAnimation> m_wildAnim; //15個wild動畫
    public List<iG_UISpriteAnimation> m_bonusAnim; //15個bonus動畫

    /// <summary>
    /// Both lists only grow in registerStopPlates and are emptied only by init, so clear must run
    /// before the next spin's result is registered or the old lines and cells keep showing.
    /// </summary>
    private List<int> m_vecLineIndex = new List<int>(); //中獎中獎線
    private List<int> m_vecSymbolIndex = new List<int>(); //中獎symbol

    /// <summary>
    /// Symbol id for each board cell, indexed by the same cell numbers as m_frames and m_plates; it
    /// holds the caller's list reference, not a copy.
    /// </summary>
    private List<int> m_vecFinalEndIndex;

    private string m_szReelName = "symbol_";
    private float m_fSymbolDelay = 0.5f; //display宣告,不能擅自改與改時需check	

    /// <summary>
    /// Stays false through the first pass of the display loop; the line and symbol sounds play only
    /// while it is false, so later passes are silent.
    /// </summary>
    private bool m_bLineShowFinish = false;
    public bool IsLineShowFinish
    {
        get { return m_bLineShowFinish; }
    }

    /// <summary>
    /// Invoked with true when the winning cells are highlighted and with false when they are hidden
    /// again.
    /// </summary>
    public delegate void cbFunc(bool isGray);
    public cbFunc m_cbShowWinSymbol;

    //=================================================menuth

    void Awake()
    {
        // Each check only logs an error; init still runs afterwards.
        if (m_lines.Count == 0) Debug.LogError("請依順序拖進 1500 Line");
        if (m_icon_normal.Count == 0) Debug.LogError("請依順序拖進 25 Icon_Normal");
        if (m_icon_win.Count == 0) Debug.LogError("請依順序拖進 30 Icon_Win");
        if (m_plates.Count == 0) Debug.LogError("請依順序拖進 1550 WinPlate");
        if (m_wildAnim.Count == 0) Debug.LogError("請依順序拖進 1560 WildAnimae");
        if (m_bonusAnim.Count == 0) Debug.LogError("請依順序拖進 1570 BonusAnimae");
        if (m_frames.Count == 0) Debug.LogError("請依順序拖進 1600 WinFrame");

        init();
    }

    //=================================================mePirvate
    private void init()
    {
        // m_icon_win is indexed by the count of m_lines, and the frame and animation lists by the
        // count of m_plates, so each must be at least as long as the list it follows.
        int iMax = m_lines.Count;
        for (int i = 0; i < iMax; ++i)
        {
            m_lines[i].SetActive(false);
            m_icon_win[i].SetActive(false);
        }

        iMax = m_plates.Count;
        for (int i = 0; i < iMax; ++i)
        {
            m_plates[i].gameObject.SetActive(false);
            m_frames[i].SetActive(false);
            m_wildAnim[i].enabled = false;
            m_wildAnim[i].ResetToBeginning(false);
            m_wildAnim[i].gameObject.SetActive(false);
            m_bonusAnim[i].enabled = false;
            m_bonusAnim[i].ResetToBeginning(false);
            m_bonusAnim[i].gameObject.SetActive(false);
        }

        // Restores the shortest symbol-phase delay, which the display loop may have raised to 1.5
        // or 2 seconds.
        m_fSymbolDelay = 0.5f;
        m_vecLineIndex.Clear();
        m_vecSymbolIndex.Clear();
    }
    //=================================================meLogic
    public void clear()
    {
        // The coroutine was started by name, so the same string stops it; init then hides whatever
        // it left visible.
        StopCoroutine("_showWineLines");
        init();
    }

    /* 進入秀線之前先存好 */
    public void registerStopPlates(List<int> vecMainIndex, List<Pirate_WinLine> vecResult)
    {
        m_vecFinalEndIndex = vecMainIndex;
        int iCount = vecResult.Count;
        for (int i = 0; i < iCount; ++i)
        {
            Pirate_WinLine pWinLine = vecResult[i];
            {//配型"線"訊息計錄
                m_vecLineIndex.Add(pWinLine.m_iLineIndex);
            }//配型"線"訊息計錄
            {//配型"圖"訊息計錄
                int iSymbolWin = pWinLine.m_vecSymbolWin.Count;
                for (int j = 0; j < iSymbolWin; ++j)
                {
                    int index = pWinLine.m_vecSymbolWin[j];
                    if (!m_vecSymbolIndex.Contains(index))
                        m_vecSymbolIndex.Add(index);
                }
            }//配型"圖"訊息計錄
        }
    }

    //顯示贏得線
    public void showWinLine(bool bShowBonusAnim)
    {
        // Reset here so IsLineShowFinish reads false until the first pass completes.
        m_bLineShowFinish = false;
        StartCoroutine("_showWineLines", bShowBonusAnim);  //秀出中奖线条的协程
    }

    private IEnumerator _showWineLines(bool bShowBonusAnim)//秀贏線
    {
        bool showLines = true;

        while (showLines)
        {
            yield return new WaitForSeconds(0.25f); //先等0.25秒再开始秀線

            /* 秀出版面 */
            setIconNormalGray(true);
            int len = m_vecLineIndex.Count;
            int i = 0;
            while (i < len)
            {
                {
                    int lineIndex = m_vecLineIndex[i];
                    m_lines[lineIndex].SetActive(true);
                    m_icon_win[lineIndex].SetActive(true);
                }
                ++i;
            }
            // The line sound plays only on the first pass.
            if (!m_bLineShowFinish)
            {
                Pirate_UIMgr.Instance.SndMgr.Play(Pirate_UIMgr.Instance.SndMgr.SE_WIN_LINE);
            }
            yield return new WaitForSeconds(1.0f); //秀完線條再秀中獎符號

            /* 秀出版面 - 先停後秀 */
            setIconNormalGray(false);
            i = 0;
            while (i < len)
            {
                {
                    int lineIndex = m_vecLineIndex[i];
                    m_lines[lineIndex].SetActive(false);
                    m_icon_win[lineIndex].SetActive(false);
                }
                ++i;
            }

            yield return new WaitForSeconds(0.25f); //先等0.25秒再开始秀符號

            /* 秀中獎符號 */
            setIconNormalGray(true);

            /* 秀出版面 */
            len = m_vecLineIndex.Count;
            i = 0;
            while (i < len)
            {
                {
                    int lineIndex = m_vecLineIndex[i];
                    m_lines[lineIndex].SetActive(true);
                    m_icon_win[lineIndex].SetActive(true);
                }
                ++i;
            }
            if (m_cbShowWinSymbol != null)
            {
                m_cbShowWinSymbol(true);
            }
            int seIndex = -1;
            len = m_vecSymbolIndex.Count;
            for (i = 0; i < len; ++i)
            {
                int symbolIndex = m_vecSymbolIndex[i];
                // Cell entries equal to 255 are skipped in both the show loop and the hide loop.
                if (symbolIndex == 255) continue;
                {
                    m_frames[symbolIndex].SetActive(true);

                    m_plates[symbolIndex].gameObject.SetActive(true);
                    // The plate sprite comes from the symbol in that cell; id 7, for example,
                    // gives "symbol_7".
                    int symboID = m_vecFinalEndIndex[symbolIndex];
                    m_plates[symbolIndex].spriteName = m_szReelName + symboID;

                    // seIndex ends as the highest id up to the wild among the winning cells,
                    // unless a bonus cell sets it to 13, after which no lower id can replace it.
                    // Example: cells with ids 3 and 7 give 7.
                    if (symboID <= SYMBOL_WILD && symboID > seIndex) { seIndex = symboID; } //如果是普通圖示则取id较大的那个对应图片
                    // Once the win includes id 6 or higher, the symbol phase lasts at least 1.5 s.
                    // A wild sets it to 2 s. m_fSymbolDelay is reset only in init, so the longer
                    // delay carries into later passes.
                    if (seIndex >= 6 && m_fSymbolDelay < 1.5f) { m_fSymbolDelay = 1.5f; } //普通圖示则取id较大的那个大于6*1.5秒  
                    if (symboID == SYMBOL_WILD)
                    {
                        m_fSymbolDelay = 2f;
                        m_wildAnim[symbolIndex].gameObject.SetActive(true);
                        m_wildAnim[symbolIndex].ResetToBeginning(false);
                        m_wildAnim[symbolIndex].enabled = true;
                    }
                    else if (symboID == SYMBOL_BONUS)
                    {
                        m_bonusAnim[symbolIndex].gameObject.SetActive(true);
                        m_bonusAnim[symbolIndex].ResetToBeginning(false);
                        m_bonusAnim[symbolIndex].enabled = true;
                        seIndex = symboID;
                    }
                }
            }

            // The sound is looked up by seIndex, so SE_WIN_SYMBOL needs an entry for each id up to
            // 13. It is skipped when bShowBonusAnim is set, because the bonus path plays its own
            // sounds afterwards.
            if (!m_bLineShowFinish && seIndex >= 0 && !bShowBonusAnim)
            {
                Pirate_UIMgr.Instance.SndMgr.Play(Pirate_UIMgr.Instance.SndMgr.SE_WIN_SYMBOL[seIndex]);
            }

            // On the normal path the symbol phase lasts m_fSymbolDelay seconds in all, counting
            // this wait plus the 1 s pause below. A delay of 0.5 gives no extra wait, 1.5 gives
            // 0.5 s and 2 gives 1 s.
            float wait = m_fSymbolDelay - 1f;
            yield return new WaitForSeconds(wait < 0 ? 0 : wait);

            // The bonus path leaves the lines and winning cells on screen, waits 3 s and ends the
            // loop without the hide steps.
            if (bShowBonusAnim)
            {
                showBonusAnim();
                Pirate_UIMgr.Instance.SndMgr.Play(Pirate_UIMgr.Instance.SndMgr.SE_BONUS_START);
                yield return new WaitForSeconds(3f);

                m_bLineShowFinish = true;
                showLines = false;

                StopCoroutine("_showWineLines");

                break;
            }

            // From here on every pass is silent.
            m_bLineShowFinish = true; //强制回传已经走完協程

            yield return new WaitForSeconds(1f);

            /* 秀中獎符號 - 好秀後先停 */
            setIconNormalGray(false);

            len = m_vecLineIndex.Count;
            i = 0;
            while (i < len)
            {
                {
                    int lineIndex = m_vecLineIndex[i];
                    m_lines[lineIndex].SetActive(false);
                    m_icon_win[lineIndex].SetActive(false);
                }
                ++i;
            }

            if (m_cbShowWinSymbol != null)
            {
                m_cbShowWinSymbol(false);
            }

            // Deactivating each animation object here undoes the activation above, so the next
            // pass restarts them from the beginning.
            len = m_vecSymbolIndex.Count;
            for (i = 0; i < len; ++i)
            {
                int symbolIndex = m_vecSymbolIndex[i];
                if (symbolIndex == 255) continue;
                {
                    m_frames[symbolIndex].SetActive(false);
                    m_plates[symbolIndex].gameObject.SetActive(false);
                    m_wildAnim[symbolIndex].gameObject.SetActive(false);
                    m_wildAnim[symbolIndex].enabled = false;
                    m_bonusAnim[symbolIndex].gameObject.SetActive(false);
                    m_bonusAnim[symbolIndex].enabled = false;
                }
            }
        }
    }

    //設置圖示灰階 / 正常
    private void setIconNormalGray(bool isGray)
    {
        int iMax = m_icon_normal.Count;
        for (int i = 0; i < iMax; ++i)
        {
            // The tint applies to every normal icon, not only the winning ones.
            m_icon_normal[i].color = isGray ? Color.gray : Color.white;
        }
    }

    //Bonus秀出
    public void showBonusAnim()
    {
        // Bonus cells are counted over the whole board, not only among winning cells, and fewer
        // than three does nothing. Example: bonus ids in cells 2, 7 and 11 animate those three
        // cells.
        List<int> list = checkHaveBonus();

        int count = list.Count;
        if (count >= 3)
        {
            for (int i = 0; i < count; ++i)
            {
                m_bonusAnim[list[i]].gameObject.SetActive(true);
                m_bonusAnim[list[i]].ResetToBeginning(false);
                m_bonusAnim[list[i]].enabled = true;
            }

            list = null;

            Pirate_UIMgr.Instance.SndMgr.Play(Pirate_UIMgr.Instance.SndMgr.SE_WIN_SYMBOL[SYMBOL_BONUS]); /* 播放bonus圖標音 */
        }
        else
        {
            list = null;
            return;
        }
    }

    /// <summary>
    /// Returns, in cell order, the cell numbers whose symbol id is the bonus id; the list is empty
    /// when there is none.
    /// </summary>
    private List<int> checkHaveBonus()
    {
        List<int> list = new List<int>();

        int Max = m_vecFinalEndIndex.Count;
        for (int i = 0; i < Max; ++i)
        {
            int symboID = m_vecFinalEndIndex[i];
            if (symboID == SYMBOL_BONUS)
            {
                list.Add(i);
            }
        }

        return list;
    }
}
