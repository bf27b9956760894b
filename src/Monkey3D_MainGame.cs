using UnityEngine;

namespace Monkey3D
{
/// <summary>
/// The Monkey3D scene root. It joins the local server (local mode: no ClientNetwork), follows the round
/// through the receiver's callbacks, places the main bet from the Bet button and shows the round on labels.
/// </summary>
public class Monkey3D_MainGame : MonoBehaviour
{
    // The drawing stands for the light run and the battle; both steps are acknowledged after their show.
    private const float DRAWING_SHOW_TIME = 3f;
    private const float RESULT_SHOW_TIME = 3f;

    private static Monkey3D_MainGame m_Instance;
    public static Monkey3D_MainGame Instance
    {
        get
        {
            return m_Instance;
        }
    }

    public Monkey3D_Protocol.EM_GAME_STATE stu = Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE;
    public Mk3D_StateResult m_stateResult = new Mk3D_StateResult();

    public GameObject m_btnBet;
    /// <summary>
    /// The spot the Bet button bets on (index in the odds list).
    /// </summary>
    public int m_iBetSpot = 0;
    public UILabel m_txtState;
    public UILabel m_txtBet;
    public UILabel m_txtPrize;
    public UILabel m_txtWin;

    private Monkey3D_GameData GameData;
    private iG04_BetInfo m_betInfo;
    private int m_iBetTotal;
    private bool m_bBetOpen;
    private float m_fBetEndTime;

    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        GameData = Monkey3D_GameData.Instance;
        Monkey3D_Join_Recv recv = Monkey3D_Join_Recv.Instance;
        recv.dgBetting = onBetting;
        recv.dgBetAck = onBetAck;
        recv.dgStopBetting = onStopBetting;
        recv.dgSkipToDrawing = onStopBetting;
        recv.dgDrawing = onDrawing;
        recv.dgResulting = onResulting;
        UIEventListener.Get( m_btnBet ).onClick = onBetClick;

        // The local server's replies go to the client's command handler.
        iG_cmdSender.Instance.setRecvFunc( Monkey3D_Client.Instance.OnCommand );
        Monkey3D_LocalSever.Instance.JoinLocalServer();
    }

    void Update()
    {
        m_txtState.text = stu.ToString().Replace( "EM_GAME_STATE_", "" ) + ( m_bBetOpen ? " " + Mathf.CeilToInt( m_fBetEndTime - Time.time ) + " s" : "" );
    }

    private void onBetting()
    {
        // The receiver has decided whether this client takes part.
        if ( GameData.m_bWaitNextRound )
            return;
        stu = Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_BETTING;
        m_betInfo = new iG04_BetInfo();
        m_iBetTotal = 0;
        GameData.m_iTotalBet = 0;
        m_txtBet.text = "Bet 0";
        m_bBetOpen = true;
        m_fBetEndTime = Time.time + GameData.m_ThemeSetting.m_iBetTime;
    }

    private void onBetClick( GameObject go )
    {
        if ( !m_bBetOpen )
            return;
        int iSpotBet = m_betInfo.m_vecBet[ m_iBetSpot ] + GameData.m_ThemeSetting.m_iMainMinBet;
        if ( iSpotBet > GameData.m_ThemeSetting.m_iMainMaxBet )
            return;
        m_betInfo.m_vecBet[ m_iBetSpot ] = iSpotBet;
        m_iBetTotal += GameData.m_ThemeSetting.m_iMainMinBet;
        Monkey3D_Join_Send.Instance.Send_Bet( m_betInfo, m_iBetTotal, (sbyte)Monkey3D_Protocol.EM_BET_STATE.EM_BET_STATE_IDLE );
    }

    private void onBetAck( bool bSucess, bool bReBet, bool bGsNotRecvBet )
    {
        m_txtBet.text = "Bet " + GameData.m_iTotalBet;
        if ( !bSucess && !bReBet )
        {
            // The bet cannot go through: this round is given up until the next betting message.
            m_bBetOpen = false;
            stu = Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_EXCEPTION;
            m_stateResult.m_sStu = Mk3D_StateResult.State.WAIT_RECV_BETTING;
        }
    }

    private void onStopBetting()
    {
        m_bBetOpen = false;
        if ( GameData.m_iTotalBet == 0 )
        {
            // A round without a bet sits out: the receiver acknowledges its drawing and result.
            GameData.m_bWaitNextRound = true;
            stu = Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE;
        }
    }

    private void onDrawing()
    {
        stu = Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_DRAWING;
        iG04_PrizeInfo prize = GameData.m_prizeInfo;
        m_txtPrize.text = "Prize " + prize.m_cPrizeType + ": character " + prize.m_cSymbolPeople + ", colour " + prize.m_cSymbolColor + ", baccarat " + prize.m_cBaccaratPrize
            + "; enemy " + prize.m_vecEnemySlot[ 0 ] + " (" + GameData.getFightBGM().name + "); background " + GameData.m_cBackGround + ", music " + GameData.m_cBackMusic;
        Invoke( "drawingShown", DRAWING_SHOW_TIME );
    }

    private void drawingShown()
    {
        stu = Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_SCORE;
        Monkey3D_Join_Send.Instance.Send_Drawing_Ack();
    }

    private void onResulting()
    {
        m_stateResult.m_sStu = Mk3D_StateResult.State.SHOW_RESULT;
        m_txtWin.text = "Win " + GameData.m_iTotalWin + ": main " + GameData.m_iMainWin + ", baccarat " + GameData.m_iBaccaratWin + ", bonus " + GameData.m_iBonusWin;
        Invoke( "resultShown", RESULT_SHOW_TIME );
    }

    private void resultShown()
    {
        stu = Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE;
        m_stateResult.m_sStu = Mk3D_StateResult.State.WAIT_RECV_BETTING;
        Monkey3D_Join_Send.Instance.Send_Resulting_Ack();
    }
}
}
