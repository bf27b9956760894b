using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Status = Pirate_SlotBtnMgr.Status;

/// <summary>
/// The Pirate scene's root: it holds the sounds, the bars, the five reels and the win lines, joins
/// the server and plays its spins. The reels start at the spin press and stop one by one on the
/// server's face (all at once, fast, at a stop press); after two bonus symbols the remaining reels
/// anticipate; the final face is forced and each bomb turns wild; the win lines show; a win is then
/// taken, or the bonus started, and settled.
/// </summary>
public class Pirate_UIMgr : MonoBehaviour
{
    private const int SYMBOL_BOMB = 12;
    private const int SYMBOL_BONUS = 13;
    private const int REEL_NUM = 5;
    private const int LINE_NUM = 20;

    private static Pirate_UIMgr m_Instance;
    public static Pirate_UIMgr Instance
    {
        get { return m_Instance; }
    }

    public Pirate_SoundMgr SndMgr;
    public IG_SlotBar SlotBar;
    public IG_TopBar TopBar;
    public List<Pirate_ReelCrl> m_vecReel;
    public Pirate_PaylineCrl m_payline;

    // Reel motion in px per fixed step: start easing, loop, anticipation loop, slow-down, bounce.
    public List<float> m_vecStartDis = new List<float> { 4, 8, 12, 16, 20, 24, 30, 36, 42 };
    public float m_fLoopDis = 48;
    public float m_fBonusLoopDis = 24;
    public List<float> m_vecStopDis = new List<float> { 50, 40, 30, 20, 15, 10, 5 };
    public List<float> m_vecEndDis = new List<float> { 6, 4, -4, -6 };
    // Seconds: the least spin before the first stop, then before each next stop, plain or anticipated.
    public float m_fSpinTime = 0.5f;
    public float m_fStopDelay = 0.1f;
    public float m_fBonusStopDelay = 1f;

    private Status m_btnStu = Status.DISABLE;
    private bool m_bAuto;
    private bool m_bSpinning;
    private bool m_bStopNow;
    private Pirate_SpinAck m_ack;
    private int m_iNextStop;
    private int m_iEnded;
    private float m_fStopAt;

    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        Pirate_Join_Send.Instance.init();
        Pirate_Client.Instance.dgOnMoneyChange = _onMoneyChange;
        SlotBar.SetSpinBtnClickedCB(_onSpinClick);
        SlotBar.SetStartBtnClickedCB(_settle);
        SlotBar.SetTakeBtnClickedCB(_settle);
        SlotBar.SetChangeAutoSpinStateCB(_onAutoSpin);

        foreach (Pirate_ReelCrl reel in m_vecReel)
        {
            reel.reelStartMovDis = m_vecStartDis;
            reel.reelLoopMovDis = m_fLoopDis;
            reel.reelBonusLoopMovDis = m_fBonusLoopDis;
            reel.reelStopMovDis = m_vecStopDis;
            reel.reelEndMovDis = m_vecEndDis;
            reel.m_cbSpinSlowOK = () => SndMgr.Play(SndMgr.SE_REEL_STOP);
            reel.m_cbSpinEnd = _onReelEnd;
        }

        _setBtn(Status.DISABLE);
        ClientNetwork.Instance.RegistGameClient(Pirate_Client.Instance, Pirate_Client.GAME_ID, Pirate_Client.GAME_NAME);
    }

    void Update()
    {
        if (m_ack == null) return;

        // The next reel stops once its time has come (at once after a stop press) and it can stop.
        while (m_iNextStop < REEL_NUM && (m_bStopNow || Time.time >= m_fStopAt) && m_vecReel[m_iNextStop].canStopNow)
        {
            int[] col = _column(m_ack.m_vecReelFace, m_iNextStop);
            m_vecReel[m_iNextStop].StopSpin(col[0], col[1], col[2], m_bStopNow, _bonusCount(REEL_NUM) >= 3);
            ++m_iNextStop;
            m_fStopAt = float.MaxValue;
        }
    }

    //=================================================server
    public void OnJoin(Pirate_JoinInfo info)
    {
        SlotBar.SetBetLevel(info.m_vecLineBet.ToArray());
        for (int i = 0; i < REEL_NUM; ++i)
        {
            m_vecReel[i].reelView = info.m_vecReelView[i];
            m_vecReel[i].init();
            m_vecReel[i].setInitPlate(_column(info.m_vecFace, i));
        }
        _setBtn(Status.WAIT_TO_SPIN);
        TopBar.SetMoneyNow(Pirate_Client.Instance.m_userClient.money);
        _onMoneyChange(Pirate_Client.Instance.m_userClient.money);
    }

    public void OnSpinAck(Pirate_SpinAck ack)
    {
        Debug.Log("Pirate spin: face " + iG_ArrayToString.toString(ack.m_vecReelFace) + ", win " + ack.m_iTotalWin);
        m_ack = ack;
        // A reel with a bonus symbol shines it, with its sound, when it stops.
        for (int i = 0; i < REEL_NUM; ++i)
            m_vecReel[i].m_bBonusIconSound = System.Array.IndexOf(_column(ack.m_vecReelFace, i), SYMBOL_BONUS) >= 0;
    }

    public void OnSettleAck()
    {
        m_bSpinning = false;
        SlotBar.SetWinMoneyNow(m_ack.m_iTotalWin);
        _setBtn(Status.WAIT_TO_SPIN);
        SlotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
    }

    //=================================================buttons
    private void _onSpinClick(int totalBet)
    {
        if (m_bSpinning)
        {
            m_bStopNow = true;
            _setBtn(Status.DISABLE);
            return;
        }

        m_bSpinning = true;
        m_bStopNow = false;
        m_ack = null;
        m_iNextStop = 0;
        m_iEnded = 0;
        m_fStopAt = Time.time + m_fSpinTime;

        m_payline.clear();
        foreach (Pirate_ReelCrl reel in m_vecReel)
        {
            reel.clear();
            reel.StartSpin();
        }
        SndMgr.PlayWheelBGM();
        SlotBar.SetWinMoneyNow(0);
        _setBtn(Status.WAIT_TO_STOP);
        Pirate_Join_Send.Instance.Send_Spin(totalBet / LINE_NUM);
    }

    private void _settle()
    {
        _setBtn(Status.DISABLE);
        Pirate_Join_Send.Instance.Send_Settle();
    }

    private void _onAutoSpin(bool bInAutoSpin)
    {
        m_bAuto = bInAutoSpin;
        _setBtn(m_btnStu);
    }

    private void _onMoneyChange(int money)
    {
        bool canSpinNext;
        TopBar.SetMoney(money);
        SlotBar.SetMoney(money, out canSpinNext, m_bSpinning);
    }

    //=================================================reels
    private void _onReelEnd()
    {
        if (++m_iEnded == REEL_NUM)
        {
            StartCoroutine(_showResult());
            return;
        }

        // Two bonus symbols on the stopped reels: the remaining reels anticipate the third.
        bool anticipate = !m_bStopNow && _bonusCount(m_iEnded) >= 2;
        if (anticipate)
        {
            for (int i = m_iEnded; i < REEL_NUM; ++i)
                m_vecReel[i].BonusShowSpin();
        }
        m_fStopAt = Time.time + (anticipate ? m_fBonusStopDelay : m_fStopDelay);
    }

    private IEnumerator _showResult()
    {
        SndMgr.StopWheelBGM();
        _setBtn(Status.DISABLE);

        List<int> face = m_ack.m_vecReelFace;
        for (int i = 0; i < REEL_NUM; ++i)
            m_vecReel[i].ShowFinalReelFace(_column(face, i));
        for (int cell = 0; cell < face.Count; ++cell)
        {
            if (face[cell] != SYMBOL_BOMB) continue;
            yield return new WaitForSeconds(0.3f);
            m_vecReel[cell % REEL_NUM].ShowFinalReelFace(cell / REEL_NUM);
        }

        bool bonus = _bonusCount(REEL_NUM) >= 3;
        m_payline.registerStopPlates(m_ack.m_vecMainFace, m_ack.m_vecWinLines);
        if (m_ack.m_vecWinLines.Count > 0 || bonus)
            m_payline.showWinLine(bonus);

        if (bonus)
        {
            _setBtn(Status.START_UNENABLE);
            while (!m_payline.IsLineShowFinish) yield return null;
            _setBtn(Status.WAIT_TO_START);
        }
        else if (m_ack.m_iTotalWin > 0 && !m_bAuto)
            _setBtn(Status.WAIT_TO_TAKE);
        else
            _settle();
    }

    //=================================================helpers
    private void _setBtn(Status stu)
    {
        m_btnStu = stu;
        Pirate_SlotBtnMgr.Instance.setSlotBtnStu(stu, m_bAuto);
    }

    // A reel's three cells, top to bottom, of a face held row by row.
    private int[] _column(List<int> face, int reel)
    {
        return new int[] { face[reel], face[reel + REEL_NUM], face[reel + REEL_NUM * 2] };
    }

    // The bonus symbols of the spin on its first reels.
    private int _bonusCount(int reels)
    {
        int count = 0;
        for (int cell = 0; cell < m_ack.m_vecReelFace.Count; ++cell)
            if (cell % REEL_NUM < reels && m_ack.m_vecReelFace[cell] == SYMBOL_BONUS) ++count;
        return count;
    }
}
