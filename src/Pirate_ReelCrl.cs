/*
 * Animates one reel column as a state machine driven from FixedUpdate. The reel's transform moves
 * down by a distance on each step, and whenever it reaches a grid bottom it jumps back up one grid
 * height while _setReelName repaints the sprites one symbol further along the m_vecView strip.
 * StartSpin runs START through the start distances into LOOP. StopSpin is accepted once the
 * starting face has scrolled out; STOPPING then feeds in the three results, slows down through the
 * stop and end tables, and moves on to SHINE, WAIT and END, which disables the component and fires
 * m_cbSpinEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pirate_ReelCrl : MonoBehaviour
{
    private const int SYMBOL_BONUS = 13;

    //===================================Private Exposure    

    public List<UISprite> m_vecSptReel;
    public List<TweenAlpha> m_vecTweenAlpha;

    /// <summary>
    /// Per-step distance tables set by the caller: m_vecSt is consumed once by START, m_vecStop
    /// during slow-down and m_vecEnd after it.
    /// </summary>
    private List<float> m_vecSt;
    private float m_fLoop;
    /// <summary>
    /// m_fLoopDis is the distance actually used while looping, either m_fLoop or, after
    /// BonusShowSpin, m_fBonusLoop.
    /// </summary>
    private float m_fBonusLoop, m_fLoopDis;
    private List<float> m_vecStop;
    private List<float> m_vecEnd;
    /// <summary>
    /// Symbol ids of the reel strip; m_iReelIndex walks it cyclically, wrapping to 0 at its end.
    /// </summary>
    private List<sbyte> m_vecView;

    private float m_fX;
    /// <summary>
    /// Set to 145 in Awake. The reel's y runs between 0 and this height, and each crossing of 0
    /// shifts the strip by one symbol.
    /// </summary>
    private float m_fGridHight;
    private Vector3 m_v3;
    private Transform m_transform;
    private float m_fTime = 0.02f;

    private long m_lBefTime;
    private int m_iReelIndex;
    /// <summary>
    /// Result ids for the three visible rows; entries are zeroed as they scroll off during the next
    /// spin, so zero marks a row already replaced. The fourth slot is read only by _onShine.
    /// </summary>
    private int[] m_aryEndIndex = new int[4];
    private int[] m_aryStartIndex = new int[4];

    public GameObject m_bonusFrames;   /* Bonus Symbol Flame Frame */

    /// <summary>
    /// FixedUpdate does nothing in NONE or WAIT; WAIT is held while the shine coroutine runs.
    /// </summary>
    public enum Status
    {
        NONE = 0,
        START = 1,
        LOOP = 2,
        STOPPING = 3,
        SHINE = 4,
        WAIT = 5,
        END = 6,
    }
    [HideInInspector]
    public Status m_sStu = Status.NONE;

    /// <summary>
    /// Set by StopSpin and cleared once the full result face has been painted.
    /// </summary>
    private bool m_bDoStop = false;             // flag for stop begin
    /// <summary>
    /// m_bLastOne switches STOPPING from loop-speed scrolling to the stop table, and clearing
    /// m_bSlowDown then switches it to the end table.
    /// </summary>
    private bool m_bLastOne = false;
    private bool m_bDoStart = false;             // flag for start begin
    private bool m_bSlowDown = false;
    private int m_iChgPreSymbol = -1;             // filler symbol before the result
    private int m_iChgNextSymbol = -1;             // filler symbol after the result
    private int m_iDisIndex = 0;
    /// <summary>
    /// Counts the repaints that feed results in (0 to 3); m_iStartIndex counts the repaints that
    /// shift the starting face out.
    /// </summary>
    private int m_iStopIndex = 0;
    private int m_iStartIndex = 0;

    private bool m_bStopNow;
    /// <summary>
    /// Becomes true once the previous face has fully scrolled out; StopSpin and canStopNow both
    /// require it.
    /// </summary>
    private bool m_bSymbolOver = false;

    /// <summary>
    /// When set, a bonus stop plays the special stop sound and shine instead of calling
    /// m_cbSpinSlowOK.
    /// </summary>
    public bool m_bBonusIconSound = false;

    public delegate void cbFunc();
    public cbFunc m_cbSpinSlowOK;
    public cbFunc m_cbSpinEnd;

    private string m_szReelName = "symbol_";

    /*==============================================property*/
    public bool canStopNow
    {
        get { return m_sStu == Status.LOOP && m_bSymbolOver; }
    }

    public List<sbyte> reelView
    {
        set { m_vecView = value; }
    }

    public List<float> reelStartMovDis
    {
        set { m_vecSt = value; }
    }

    public float reelLoopMovDis
    {
        set { m_fLoop = value; }
    }

    public float reelBonusLoopMovDis
    {
        set { m_fBonusLoop = value; }
    }

    public List<float> reelStopMovDis
    {
        set { m_vecStop = value; }
    }

    public List<float> reelEndMovDis
    {
        set { m_vecEnd = value; }
    }


    /*======================================================menu*/    
    void Awake()
    {
        // Four sprites are expected: _setReelName reads vec[4], which needs at least four, and
        // Awake fills a four-slot array by the sprite count.
        if (m_vecSptReel.Count == 0) Debug.LogError("請把四個輪子(單格)拖進來!");
        if (m_vecTweenAlpha.Count == 0) Debug.LogError("請把60 BonusShinereel/reel下三個sprite拖到50 Plate下的各個reel!");

        if (m_bonusFrames != null) { m_bonusFrames.SetActive(false); }

        int iSize = m_vecTweenAlpha.Count;
        for (int i = 0; i < iSize; ++i)
        {
            m_vecTweenAlpha[i].enabled = false;
            m_vecTweenAlpha[i].gameObject.SetActive(false);
        }

        m_transform = transform;
        m_fX = m_transform.localPosition.x;
        m_fGridHight = 145f;
        m_v3 = new Vector3();

        for (int i = 0; i < m_vecSptReel.Count; ++i)
        {
            m_aryEndIndex[i] = 0;
        }
    }

    void Start()
    {
        // FixedUpdate does not run until StartSpin enables the component again.
        enabled = false;
    }

    /*======================================================system*/    
    void FixedUpdate()
    {
        switch (m_sStu)
        {
            case Status.START: _onStart(); break;  // wheel start move
            case Status.LOOP: _onLoop(); break;   // loop verticaly
            case Status.STOPPING: _onStopping(); break;   // wheel stopping
            case Status.SHINE: _onShine(); break; // bonus symbol shine
            case Status.WAIT: break;
            case Status.END: _onEnd(); break; //sprite set none
        }
    }

    /*======================================================meInit*/    
    public void init()
    {
        // Parks the reel at one grid height, the top of its range, with the stop flags and the
        // loop distance back at their defaults.
        m_v3.x = m_fX;
        m_v3.y = m_fGridHight;
        m_v3.z = 0;
        if (null != m_transform) { m_transform.localPosition = m_v3; }

        m_bDoStop = false;
        m_bLastOne = false;
        m_iDisIndex = 0;
        m_iStopIndex = 0;
        m_sStu = Status.NONE;
        // Undoes the bonus loop distance set by BonusShowSpin.
        m_fLoopDis = m_fLoop;
        m_bSymbolOver = false;
        m_bStopNow = false;

        m_bBonusIconSound = false;

        if (m_bonusFrames != null) { m_bonusFrames.SetActive(false); }
    }

    public void setInitPlate(int[] startIndex)
    {
        m_aryStartIndex = startIndex;
        // Paints the given start face and picks the filler that follows it, so the next repaints
        // shift this face out.
        _setReelName(false, true);
    }

    public void clear()
    {
        init();
        _setReelName(false, false);
    }

    /*======================================================mePirvate*/    
    private void _onStart()
    {
        // Consumes one start distance per fixed step; after the last one the reel keeps moving at
        // the loop distance.
        _moveReel(m_vecSt[m_iDisIndex]);
        ++m_iDisIndex;

        //若已移動完
        if (m_iDisIndex >= m_vecSt.Count)
        {
            m_iDisIndex = 0;
            m_sStu = Status.LOOP;
        }
    }

    private void _onLoop()
    {
        _moveReel(m_fLoopDis);
    }

    private void _onStopping()
    {
        if (!m_bLastOne)
        {
            //最後一個到中心點
            if (m_iStopIndex == 3)
            {
                m_bLastOne = true;
                m_bSlowDown = true;
                m_bDoStop = false;

                //提示可做一些事情,OnStopSpinning
                if (m_cbSpinSlowOK != null)
                {
                    // With a bonus pending, m_cbSpinSlowOK is not called: a fast stop plays the
                    // special stop sound here, while a normal stop leaves the sound to the shine
                    // coroutine.
                    if (m_bStopNow && m_bBonusIconSound)
                    {
                        Pirate_UIMgr.Instance.SndMgr.StopWheelBGM();
                        Pirate_UIMgr.Instance.SndMgr.Play(Pirate_UIMgr.Instance.SndMgr.SE_SPECIAL_SYMBOL_STOP);
                    }
                    else if (!m_bBonusIconSound)
                    {
                        m_cbSpinSlowOK();
                    }
                }
            }
            else _moveReel(m_fLoopDis);
        }
        else
        {
            if (m_bSlowDown)
            {
                float dis = m_vecStop[m_iDisIndex];
                if (m_bStopNow)
                {
                    // A fast stop moves by the remaining stop distances in this single step and goes
                    // on at the last entry, so the final settling step still runs.
                    for (int i = m_iDisIndex + 1, end = m_vecStop.Count - 1; i < end; ++i)
                    {
                        dis += m_vecStop[i];
                        m_iDisIndex = i;
                    }
                }

                _moveReel(dis);
            }
            else
            {
                _moveReel(m_vecEnd[m_iDisIndex]);
            }

            ++m_iDisIndex;

            int length = m_vecStop.Count;
            // The last stop distance is repeated while y stays above 0. _moveReel clamps that
            // final step to exactly 0, and after it the end table runs from its first entry.
            if (m_bSlowDown && m_iDisIndex >= length)
            {
                /* 若到停符號page最底,reset符號 */
                if (m_transform.localPosition.y > 0)
                {
                    m_iDisIndex = length - 1;
                }
                else
                {
                    m_bSlowDown = false;
                    m_iDisIndex = 0;
                }
            }

            //若已移動完
            if (!m_bSlowDown && m_iDisIndex >= m_vecEnd.Count)
            {
                m_iDisIndex = 0;

                if (m_bonusFrames != null)
                {
                    m_bonusFrames.SetActive(false);
                    Pirate_UIMgr.Instance.SndMgr.StopSpecialReelSE();
                }

                m_sStu = Status.SHINE;
            }
        }
    }

    private void _onShine()
    {
        // Switching to WAIT first keeps FixedUpdate from starting the coroutine again on the next
        // step.
        m_sStu = Status.WAIT;

        int iMax = m_aryEndIndex.Length;
        int shineIndex = -1;
        // Finds the first row holding the bonus id; -1 if there is none, which leads to only the
        // short 0.1 s pause.
        for (int i = 0; i < iMax; ++i)
        {
            int symbolIndex = m_aryEndIndex[i];
            if (symbolIndex == SYMBOL_BONUS)
            {
                shineIndex = i;
                break;
            }
        }

        StartCoroutine("_bonusSymbolShine", shineIndex);
    }

    private void _onEnd()
    {
        if (m_bonusFrames != null)
        {
            m_bonusFrames.SetActive(false);
        }

        // bonus shine reset
        int iMax = m_vecTweenAlpha.Count;
        for (int i = 0; i < iMax; ++i)
        {
            m_vecTweenAlpha[i].enabled = false;
            m_vecTweenAlpha[i].ResetToBeginning();
            m_vecTweenAlpha[i].gameObject.SetActive(false);
        }

        enabled = false;
        m_sStu = Status.NONE;
        if (m_cbSpinEnd != null) { m_cbSpinEnd(); }
    }

    public void StartSpin()
    {
        // Ignored unless the reel is idle, so a second call during a spin does nothing.
        if (m_sStu == Status.NONE)
        {
            m_sStu = Status.START;
            m_bDoStop = false;
            m_iDisIndex = 0;
            enabled = true;
            m_lBefTime = System.DateTime.Now.Ticks;
        }
    }

    public void StopSpin(int stopIndex0, int stopIndex1, int stopIndex2, bool stopNow = false, bool bIntoBonus = false)
    {
        // A call made before the reel is looping with the previous face gone is dropped, and
        // canStopNow reports when a call will be taken.
        if (m_sStu == Status.LOOP && m_bSymbolOver)
        {
            m_aryEndIndex[0] = stopIndex0;
            m_aryEndIndex[1] = stopIndex1;
            m_aryEndIndex[2] = stopIndex2;
            m_bDoStop = true;
            m_bStopNow = stopNow;
            // A fast stop that does not lead into a bonus drops the bonus sound and shine.
            if (stopNow && !bIntoBonus)
                m_bBonusIconSound = false;
            // Resetting both fillers makes the first repaint in STOPPING pick new ones.
            m_iChgPreSymbol = -1;
            m_iChgNextSymbol = -1;
            m_sStu = Status.STOPPING;
        }
    }

    public void BonusShowSpin()
    {
        if (m_bonusFrames != null)
        {
            m_bonusFrames.SetActive(true);
        }
        else Debug.LogError("請把bonus框物件放進reelCrl script裡");

        // Stays at the bonus distance until init restores m_fLoop.
        m_fLoopDis = m_fBonusLoop;
        Pirate_UIMgr.Instance.SndMgr.StopSpecialReelSE();
        Pirate_UIMgr.Instance.SndMgr.PlaySpecialReelSE();
    }

    public void ShowFinalReelFace(int bombIndex)
    {
        // Sets that row to id 11, then repaints the final face with the stored filler in slot 0.
        m_aryEndIndex[bombIndex] = 11;
        _setReelName(isFinalIndex: true);
    }

    public void ShowFinalReelFace(int[] stopIndex)
    {
        // Keeps the caller's array, so the later zeroing in _setReelName writes into it.
        m_aryEndIndex = stopIndex;
        _setReelName(isFinalIndex: true);
    }

    private IEnumerator _bonusSymbolShine(int shineIndex)
    {
        float delayTime = 0.1f;

        // The shine and its 0.3 s pause happen only when the bonus sound flag is set; on a fast
        // stop the sound has already played in _onStopping.
        if (shineIndex != -1 && m_bBonusIconSound)
        {
            delayTime = 0.3f;
            m_vecTweenAlpha[shineIndex].gameObject.SetActive(true);
            m_vecTweenAlpha[shineIndex].enabled = true;

            if (!m_bStopNow)
            {
                Pirate_UIMgr.Instance.SndMgr.Play(Pirate_UIMgr.Instance.SndMgr.SE_SPECIAL_SYMBOL_STOP);
            }
        }

        yield return new WaitForSeconds(delayTime);

        m_sStu = Status.END;
        StopCoroutine("_bonusSymbolShine"); //停掉協程
    }

    private void _moveReel(float dis)
    {
        float fy = m_transform.localPosition.y;

        //if bottom of a grid && won't stop now, change sprite
        if (0 >= fy && m_sStu != Status.STOPPING)
        {
            fy += m_fGridHight;
            ++m_iReelIndex;
            if (m_iReelIndex >= m_vecView.Count) { m_iReelIndex = 0; }

            _setReelName();
        }

        m_v3.y = fy - dis;

        //if to stop, change sprite when bottom of a grid
        if (m_bDoStop)
        {
            if (m_iChgPreSymbol < 1 || !m_bLastOne)
            {
                if (m_v3.y - dis <= 0)
                {
                    m_v3.y += m_fGridHight;
                    ++m_iReelIndex;
                    if (m_iReelIndex >= m_vecView.Count) { m_iReelIndex = 0; }

                    _setReelName();
                }
            }
            else
            {
                if (m_v3.y - dis <= 0)
                {
                    m_v3.y = m_fGridHight;
                    ++m_iReelIndex;
                    if (m_iReelIndex >= m_vecView.Count) { m_iReelIndex = 0; }

                    _setReelName();
                }
            }
        }

        int length = m_vecStop.Count;
        // Clamps the final slow-down step to exactly 0, so the face ends aligned on the grid.
        if (m_bSlowDown && m_iDisIndex == length - 1 && m_iStopIndex == 3 && m_v3.y < 0)
        {
            m_v3.y = 0;
        }

        m_transform.localPosition = m_v3;
    }

    public void _setReelName(bool isFinalIndex = false, bool isStartIndex = false)
    {
        // vec gets one more entry than there are sprites, taken from the strip from m_iReelIndex
        // onward and wrapping at its end; the extra entry is read only so that fillers avoid
        // matching it.
        List<int> vec = new List<int>();    //儲存該轉軸符號要改哪幾個

        int nMax = m_vecSptReel.Count;
        int iMax = m_vecView.Count;

        for (int i = 0; i <= nMax; ++i)
        {
            vec.Add(m_vecView[(m_iReelIndex + i) % iMax]);
        }

        if (isStartIndex)
        {
            do
            {
                // Random.Range with ints excludes the upper bound, so a filler is an id from 1 to
                // 9 that differs from the neighbouring face symbol and from the strip symbol that
                // follows.
                m_iChgNextSymbol = Random.Range(1, 10);
            }
            while (m_iChgNextSymbol == m_aryStartIndex[2] || m_iChgNextSymbol == vec[4]);

            vec[0] = m_aryStartIndex[0];
            vec[1] = m_aryStartIndex[1];
            vec[2] = m_aryStartIndex[2];
            vec[3] = m_iChgNextSymbol;
            m_bDoStart = true;
        }
        else if (isFinalIndex)
        {
            vec[0] = m_iChgPreSymbol;
            vec[1] = m_aryEndIndex[0];
            vec[2] = m_aryEndIndex[1];
            vec[3] = m_aryEndIndex[2];
        }
        else if (m_bDoStart)
        {
            // Each later repaint shifts the start face one slot lower, until only the filler is
            // left in slot 0; after that repaint the reel is ready to stop.
            if (m_iStartIndex == 0)
            {
                vec[0] = m_aryStartIndex[0];
                vec[1] = m_aryStartIndex[1];
                vec[2] = m_aryStartIndex[2];
                vec[3] = m_iChgNextSymbol;
                m_iStartIndex++;
            }
            else if (m_iStartIndex == 1)
            {
                vec[0] = m_aryStartIndex[1];
                vec[1] = m_aryStartIndex[2];
                vec[2] = m_iChgNextSymbol;
                m_iStartIndex++;
            }
            else if (m_iStartIndex == 2)
            {
                vec[0] = m_aryStartIndex[2];
                vec[1] = m_iChgNextSymbol;
                m_iStartIndex++;
            }
            else if (m_iStartIndex == 3)
            {
                vec[0] = m_iChgNextSymbol;
                m_iChgNextSymbol = -1;
                m_iStartIndex = 0;
                m_bDoStart = false;
                m_bSymbolOver = true;
            }
        }
        else if (m_bDoStop)
        {
            // The first repaint after StopSpin only chooses fillers, one differing from the first
            // result and one from the last. The next three repaints bring the results in one slot
            // at a time, until slots 0 to 3 show the filler and results 0, 1 and 2.
            if (m_iChgPreSymbol < 1)
            {
                if (m_bDoStart)
                {
                    m_iChgPreSymbol = m_iChgNextSymbol;
                }
                else
                {
                    do
                    {
                        m_iChgPreSymbol = Random.Range(1, 10);
                    }
                    while (m_iChgPreSymbol == m_aryEndIndex[0] || m_iChgPreSymbol == vec[2]);
                    vec[3] = m_iChgPreSymbol;

                    do
                    {
                        m_iChgNextSymbol = Random.Range(1, 10);
                    }
                    while (m_iChgNextSymbol == m_aryEndIndex[2] || m_iChgNextSymbol == vec[4]);
                }
            }
            else if (m_iStopIndex == 0)
            {
                vec[2] = m_iChgPreSymbol;
                vec[3] = m_aryEndIndex[0];
                ++m_iStopIndex;
            }
            else if (m_iStopIndex == 1)
            {
                vec[1] = m_iChgPreSymbol;
                vec[2] = m_aryEndIndex[0];
                vec[3] = m_aryEndIndex[1];
                ++m_iStopIndex;
            }
            else if (m_iStopIndex == 2)
            {
                vec[0] = m_iChgPreSymbol;
                vec[1] = m_aryEndIndex[0];
                vec[2] = m_aryEndIndex[1];
                vec[3] = m_aryEndIndex[2];
                ++m_iStopIndex;
            }
        }
        else if (m_aryEndIndex[0] != 0)
        {
            vec[0] = m_aryEndIndex[0];
            vec[1] = m_aryEndIndex[1];
            vec[2] = m_aryEndIndex[2];
            vec[3] = m_iChgNextSymbol;
            m_aryEndIndex[0] = 0;
            m_iChgPreSymbol = -1;
        }
        else if (m_aryEndIndex[1] != 0)
        {
            vec[0] = m_aryEndIndex[1];
            vec[1] = m_aryEndIndex[2];
            vec[2] = m_iChgNextSymbol;
            m_aryEndIndex[1] = 0;
        }
        else if (m_aryEndIndex[2] != 0)
        {
            vec[0] = m_aryEndIndex[2];
            vec[1] = m_iChgNextSymbol;
            m_aryEndIndex[2] = 0;
        }
        else if (m_iChgNextSymbol > 0)
        {
            vec[0] = m_iChgNextSymbol;
            m_iChgNextSymbol = -1;
            m_bSymbolOver = true;
        }

        // Only the first nMax entries are painted; id 5, for example, becomes "symbol_5".
        for (int i = 0; i < nMax; ++i)
        {
            m_vecSptReel[i].spriteName = m_szReelName + vec[i];
        }
    }
}
