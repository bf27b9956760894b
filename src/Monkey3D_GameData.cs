using UnityEngine;
using Monkey3D;

using System;
using System.Collections.Generic;

/*
    [七大古滚珠                               ]
    1.神宠	    Monkey3D_Protocol.EM_POKER.GOD	        神宠
    2.炎瞳龙王	Monkey3D_Protocol.EM_POKER.DRAGON	    龙王
    3.血咒公主	Monkey3D_Protocol.EM_POKER.PRINCESS	    公主
    4.狱魂蛛精	Monkey3D_Protocol.EM_POKER.SPIDER	    蜘蛛精
*/
/// <summary>
/// 場上資料交換用結構詮釋(使用上請勿增刪資料)
/// </summary>
public class Monkey3D_GameData 
{
    /// <summary>
    /// 遊戲一開始讀入的初始化型態 主控制
    /// </summary>
    public iG04_ThemeInfo m_ThemeSetting;
    /// <summary>
    /// 開始遊戲時給予房間ID(10001+)
    /// </summary>
    public int m_iRoomID;
    /// <summary>
    /// 開始遊戲時給予機台ID(1+)
    /// </summary>
    public int m_iMachineID;
    /// <summary>
    /// 當下局號 每轉一局局號都不會重複 每轉一局區號都會自動+1, 跨區不會重複
    /// </summary>
    public uint m_uiRoundNo;
    /// <summary>
    /// 進入房間就會給之前10筆歷史紀錄
    /// </summary>
    public List<iG04_HistoryItem> m_vecHistoryItem;
    /// <summary>
    /// 主遊戲odds列表
    /// </summary>
    public List<int> m_vecOddsList;
    /// <summary>
    /// 視覺顯示亂數
    /// </summary>
    public int m_iRandomSeed;
    /// <summary>
    /// 索引看Monkey3D_Protocol.EM_BACKGROUNG
    /// 場景用的背景圖
    /// </summary>
    public int m_cBackGround = -1;
    /// <summary>
    /// 索引看Monkey3D_Protocol.EM_BACKGROUNG
    /// 場景用的BGM
    /// </summary>
    public int m_cBackMusic = -1;
    /// <summary>
    /// 下注所有情形
    /// </summary>
    public iG04_BetInfo m_betInfo;
    /// <summary>
    /// 每局下的注
    /// </summary>
    public int m_iTotalBet;
    /// <summary>
    /// 押注時機: 0:押注中(未結束), 1:當局押注結算
    /// </summary>
    public int m_cBetState;
    /// <summary>
    /// 別人給的下注(AI用不玩遊戲)
    /// </summary>
    public iG04_BetInfo m_othersPlayerBetInfo;
    /// <summary>
    /// 獎項判斷
    /// </summary>
    public iG04_PrizeInfo m_prizeInfo;
    /// <summary>
    /// 當局總贏分
    /// </summary>
    public int m_iTotalWin;
    /// <summary>
    /// 主遊戲贏分
    /// </summary>
    public int m_iMainWin;
    /// <summary>
    /// 百家樂贏分
    /// </summary>
    public int m_iBaccaratWin;
    /// <summary>
    /// 彩金贏分
    /// </summary>
    public int m_iBonusWin;
    /// <summary>
    /// 進入房間旗標 
    /// </summary>
    public bool m_bJoinLobbyComplete = false;
    /// <summary>
    /// 是否等待下一局 表示此局不玩了
    /// </summary>
    public bool m_bWaitNextRound = false;
    /// <summary>
    /// 上一次背景圖
    /// </summary>
    public int m_cPreBackGround = 0;
    /// <summary>
    /// 上一次背景音效
    /// </summary>
    public int m_cPreBackMusic = 0;
    /// <summary>
    /// 用來檢查EM_GAME_STATE_BETTING顯示時間是否正確
    /// </summary>
    public long m_iStartRun = 0;
    /// <summary>
    /// 漏Datum只需復原一次
    /// </summary>
    public int m_iRoundNoErr = -1;
    /// <summary>
    /// MONKEY3D_G2U_BET_ACK 遊戲狀態為exception. 利用vGameBetting復原一次局號
    /// </summary>
    public bool m_bRecvBetErr = false;
    /// <summary>
    /// 最終押注時機遊戲狀況不對
    /// </summary>
    public bool m_bFinalBetErr = false;
    /// <summary>
    /// recv MONKEY3D_G2U_GAME_BETTING 嘗試讀取押注時間
    /// </summary>
    public string m_szRecvBetSt = string.Empty;
    /// <summary>
    /// send MONKEY3D_U2G_BET_REQ 嘗試讀取押注時間
    /// </summary>
    public string m_szSendBet = string.Empty;
    /// <summary>
    /// recv MONKEY3D_G2U_BET_ACK 嘗試讀取押注時間
    /// </summary>
    public string m_szRecvBetAck = string.Empty;
    /// <summary>
    /// recv MONKEY3D_G2U_GAME_STOP_BETTING 嘗試讀取押注時間
    /// </summary>
    public string m_szRecvBetEnd = string.Empty;
    /// <summary>
    /// recv MONKEY3D_G2U_GAME_DRAWING 嘗試讀取戰鬥時間
    /// </summary>
    public string m_szRecvDraw = string.Empty;
    /// <summary>
    /// recv MONKEY3D_G2U_GAME_RESULT 嘗試讀取結算時間
    /// </summary>
    public string m_szRecvResult = string.Empty;

    /// <summary>
    /// The instance is created when the class is first touched, so every field below belongs to one
    /// shared object for the whole session.
    /// </summary>
    private static Monkey3D_GameData m_Instance = new Monkey3D_GameData();
    /// <summary>
    /// 單件
    /// </summary>
    public static Monkey3D_GameData Instance
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// The constructor body only runs while the static field is still null, which is during the
    /// static initializer; a later "new Monkey3D_GameData()" gets no history list, odds list or
    /// theme object.
    /// </summary>
    public Monkey3D_GameData()
    {
        if ( m_Instance == null )
        {
            this.m_ThemeSetting = new iG04_ThemeInfo();
            
            this.m_vecHistoryItem = new List<iG04_HistoryItem>();
            // Ten empty history entries exist before the join reply arrives, so code that reads
            // the history earlier finds ten items rather than an empty list.
            for ( int i = 0, iLen = 10; i < iLen; i++ )
            {
                this.m_vecHistoryItem.Add( new iG04_HistoryItem() );
            }

            // The 15 only sets the starting capacity; the list stays empty until the server sends
            // odds.
            this.m_vecOddsList = new List<int>( 15 );
        }
    }

    /// <summary>
    /// 設定亂數
    /// </summary>
    /// <param name="iRandomSeed"></param>
    public void setRandomSeed( int iRandomSeed )
    {
        this.m_iRandomSeed = iRandomSeed;
    }
    
    /// <summary>
    /// 設定背景
    /// </summary>
    /// <param name="cBg"></param>
    public void setBackGround( int cBg )
    {
        // The first call, with the background still at -1, makes the previous value equal the new
        // one, so no change is seen. Example: -1 then 2 gives previous 2 and current 2; a later
        // call with 4 gives previous 2 and current 4.
        this.m_cPreBackGround = this.m_cBackGround == -1 ? cBg : this.m_cBackGround;
        this.m_cBackGround = cBg;
    }

    public void setBackMusic( int cBGM )
    {
        // Same rule as the background: the first call copies the new index into the previous one.
        this.m_cPreBackMusic = this.m_cBackMusic == -1 ? cBGM : this.m_cBackMusic;
        this.m_cBackMusic = cBGM;
    }

    /// <summary>
    /// 取得戰鬥背景音樂
    /// </summary>
    /// <returns></returns>
    public AudioClip getFightBGM()
    {
        AudioClip rtAudioClip = null;
        // Only the first enemy slot picks the music. Any value other than the four listed returns
        // null, and m_prizeInfo must already be filled by a drawing message or this line throws.
        switch ( m_prizeInfo.m_vecEnemySlot[ 0 ] )
        {
        case Monkey3D_Protocol.EM_POKER.GOD:
            rtAudioClip = Mk3D_GlobalResource.Instance.SndMgr.BGM_GOD;
            break;
        case Monkey3D_Protocol.EM_POKER.DRAGON:
            rtAudioClip = Mk3D_GlobalResource.Instance.SndMgr.BGM_DRAGON;
            break;
        case Monkey3D_Protocol.EM_POKER.PRINCESS:
            rtAudioClip = Mk3D_GlobalResource.Instance.SndMgr.BGM_PRINCESS;
            break;
        case Monkey3D_Protocol.EM_POKER.SPIDER:
            rtAudioClip = Mk3D_GlobalResource.Instance.SndMgr.BGM_SPIDER;            
            break;
        }
        return rtAudioClip;
    }

    /// <summary>
    /// 紀錄押注區時間
    /// </summary>
    public void printRunTime( string msg )
    {
        long iStopRun = System.DateTime.Now.Ticks;
        // A tick is 100 ns, so multiplying by 1e-7 gives seconds. Example: 25,000,000 ticks gives
        // 2.5 seconds. m_iStartRun must be set first, otherwise the result is the time since year
        // 1.
        double dSecond = ( iStopRun - this.m_iStartRun ) * 0.0000001;
        DebugConsole.Log( "◈◇ " + msg + " = " + dSecond + " 秒 ◇◈", Color.cyan );
    }

    /// <summary>
    /// 取得時間log
    /// </summary>
    /// <returns></returns>
    public string getTimeLogMsg()
    {
        string szRet = string.Empty;
        
        // Only the stamps that were recorded are added, in protocol order, each with its own tag,
        // so a partial round still gives a readable line.
        if ( this.m_szRecvBetSt != string.Empty )
        {
            szRet += " [recvBetSt]" + this.m_szRecvBetSt;            
        }
        if ( this.m_szSendBet != string.Empty )
        {
            szRet += " [sendBet]" + this.m_szSendBet;
        }
        if ( this.m_szRecvBetAck != string.Empty )
        {
            szRet += " [recvBetAck]" + this.m_szRecvBetAck;
        }
        if ( this.m_szRecvBetEnd != string.Empty )
        {
            szRet += " [recvBetEnd]" + this.m_szRecvBetEnd;
        }
        if ( this.m_szRecvDraw != string.Empty )
        {
            szRet += " [recvDraw]" + this.m_szRecvDraw;
        }
        if ( this.m_szRecvResult != string.Empty )
        {
            szRet += " [recvRes]" + this.m_szRecvResult;
        }

        return szRet;
    }

    /// <summary>
    /// 清空時間log
    /// </summary>
    public void clearTimeLog()
    {
        // Reset every stamp between rounds so the next log does not carry times from the last
        // round.
        this.m_szRecvBetSt = string.Empty;
        this.m_szSendBet = string.Empty;
        this.m_szRecvBetAck = string.Empty;
        this.m_szRecvBetEnd = string.Empty;
        this.m_szRecvDraw = string.Empty;
        this.m_szRecvResult = string.Empty;
    }
}
