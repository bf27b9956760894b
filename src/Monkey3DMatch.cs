/*
 * Runs the client side of a round-based betting game's message flow. Monkey3D_Join_Recv reads each
 * server message into the shared Monkey3D_GameData singleton, checks it against the stored round
 * number and the main game's state, and fires optional delegate callbacks. Monkey3D_Join_Send
 * builds requests and acks and passes them to the shared iG_cmdSender. Monkey3D_LocalSever answers
 * those same requests locally: it sends join, betting, stop-betting, drawing and resulting
 * messages, draws prizes at random and computes wins from its odds list. A round runs lobby join,
 * room join, betting, bet acks, stop betting, drawing, drawing ack, resulting, resulting ack, then
 * the next betting. Each sender's field order must match the order its receiver reads.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using We5CsvReader;
using Monkey3D;
using Gt2.Common;

/// <summary>
/// game接收收到request
/// </summary>
public class Monkey3D_Join_Recv
{
    /// <summary>
    /// GameData is set only for the instance built by the static field initializer, because
    /// m_Instance is still null while that initializer runs. Any later new instance leaves GameData
    /// null, so always go through Instance.
    /// </summary>
    public Monkey3D_Join_Recv()
    {
        if ( m_Instance == null )
        {
            this.GameData = Monkey3D_GameData.Instance;
        }
    }

    /// <summary>
    /// Created when the class is first used; its constructor reads Monkey3D_GameData.Instance, so
    /// that singleton is created at the same time.
    /// </summary>
    private static Monkey3D_Join_Recv m_Instance = new Monkey3D_Join_Recv();
    /// <summary>
    /// 單件
    /// </summary>
    public static Monkey3D_Join_Recv Instance
    {
        get
        {
            return m_Instance; 
        }
    }

    /// <summary>
    /// Every callback is optional: each handler checks for null before calling it, so an unset
    /// delegate skips that step and the handler's data work still happens.
    /// </summary>
    public delegate void dgCallback();
    /// <summary>
    /// MONKEY3D_G2U_JOIN_LOBBY_COMPLETE
    /// 進入房間成功
    /// </summary>
    public dgCallback dgJoinLobbyComplete = null;    
    /// <summary>
    /// MONKEY3D_G2U_JOIN_ROOM_ACK 
    /// 加入遊戲的回應(因為初始化也包含在這封封包內, 所以必須等這包回來才能顯示遊戲所有物件)
    /// </summary>
    public dgCallback dgJoinRoomAck;
    /// <summary>
    /// MONKEY3D_G2U_GAME_BETTING
    /// 遊戲開始下注
    /// </summary>
    public dgCallback dgBetting;    
    /// <summary>
    /// MONKEY3D_G2U_BET_ACK 
    /// 下注結果(失敗直接斷線, 好處為不用多判斷是否失敗)
    /// 第1個參數給StateBetting
    /// </summary>
    public delegate void dgBetCb( bool bSucess, bool bReBet, bool bGsNotRecvBet );
    /// <summary>
    /// 押注結果CB(第1個參數給StateBetting使用)
    /// </summary>
    public dgBetCb dgBetAck = null;
    /// <summary>
    /// MONKEY3D_G2U_GAME_STOP_BETTING
    /// 遊戲停止押注
    /// </summary>
    public dgCallback dgStopBetting = null;    
    /// <summary>
    /// MONKEY3D_G2U_GAME_DRAWING
    /// 開獎(可以開始跑燈)
    /// </summary>
    public dgCallback dgDrawing = null;    
    /// <summary>
    /// MONKEY3D_G2U_GAME_RESULTING
    /// 結算(得獎結果)
    /// </summary>
    public dgCallback dgResulting = null;
    /// <summary>
    /// MONKEY3D_G2U_GAME_STOP_BETTING
    /// 遊戲停止進度需要跳到戰鬥開始
    /// </summary>
    public dgCallback dgSkipToDrawing = null;
    /// <summary>
    /// 跑Bet狀態卻沒收到handle GAME_BETTING Err
    /// </summary>
    public dgCallback dgNotRecvBetting = null;
    /// <summary>
    /// Prefix for the round label, so round 12 shows as "Round No. 12".
    /// </summary>
    private readonly string DEF_ROUNDNO_PREFIX = "Round No. ";

    /// <summary>
    /// The shared game store. Every handler writes it, and the send class reads m_uiRoundNo from
    /// the same singleton when it builds bets and acks.
    /// </summary>
    private Monkey3D_GameData GameData;

    #region --- Recv ---
    /// <summary>
    /// MONKEY3D_G2U_JOIN_LOBBY_COMPLETE
    /// 進入房間成功
    /// 加入遊戲的回應(因為初始化也包含在這封封包內, 所以必須等這包回來才能顯示遊戲所有物件)
    /// </summary>
    public void Recv_JoinLobbyComplete( Command data )
    {
        // The first int is a result code. Any nonzero value leaves GameData untouched and sends
        // nothing, so the room is never joined.
        int iRet = data.ReadInt32();
        if ( iRet == 0 )
        {
            // The theme is stored before dgJoinLobbyComplete runs, so the callback already sees
            // the new settings.
            this.GameData.m_ThemeSetting = data.ReadObject<iG04_ThemeInfo>();
            if ( this.dgJoinLobbyComplete != null )
            {
                this.dgJoinLobbyComplete();
            }
            trace( "█ Recv_JOIN_LOBBY_COMPLETE -- " + this.GameData.m_ThemeSetting.toString() );

            // init registers the send targets on the shared sender, and it runs just before
            // Send_Join_Room, the first request of this flow.
            Monkey3D_Join_Send.Instance.init();
            Monkey3D_Join_Send.Instance.Send_Join_Room();
        }
    }

    /// <summary>
    /// MONKEY3D_G2U_JOIN_ROOM_ACK
    /// 封包直接自己看, 因為要判斷時間做初始動作
    /// </summary>
    public void Recv_JoinRoomAck( Command data )
    {
        // 0 means success. Any other value is shown to the player by its EM_PLAYER_JOINROOM_ERROR
        // member name.
        sbyte cAck = data.ReadInt8();
        trace( "█ Recv_JOIN_ROOM_ACK = " + cAck );
        // Fields are read in the order _Send_JoinRoomAck writes them: round, room, machine,
        // background, music, history, odds. Reordering either side shifts every later field.
        if ( cAck == 0 )
        {
            // 通用
            this.GameData.m_uiRoundNo = data.ReadUint32();
            this.GameData.m_iRoomID = data.ReadInt32();
            this.GameData.m_iMachineID = data.ReadInt32();
            this.GameData.m_cBackGround = data.ReadInt8();
            this.GameData.m_cBackMusic = data.ReadInt8();
            this.GameData.m_vecHistoryItem = data.ReadVector<iG04_HistoryItem>();
            this.GameData.m_vecOddsList = data.ReadVector<int>();
            // 有動態物件(需要知道時間)
            if ( this.dgJoinRoomAck != null )
            {
                // The callback runs only after every field is stored, so time-dependent objects
                // can use the round, background and history.
                this.dgJoinRoomAck();
            }
            Mk3D_GlobalResource.Instance.m_txtRoundNo.text = this.DEF_ROUNDNO_PREFIX + this.GameData.m_uiRoundNo;
            
            string szHistory = string.Empty;
            // Joins the history items with ", " placed only between items, so three items give "a,
            // b, c" with no trailing separator.
            for ( int i = 0, iLen = this.GameData.m_vecHistoryItem.Count; i < iLen; i++ )
            {
                szHistory += this.GameData.m_vecHistoryItem[ i ].toString();
                if ( i < iLen - 1 )
                {
                    szHistory += ", ";
                }
            }
            // false leaves the timestamp off this multi-line trace.
            trace( "局號 = " + this.GameData.m_uiRoundNo + "\n房間ID = " + this.GameData.m_iRoomID + "\n機台ID = " + this.GameData.m_iMachineID + "\n背景ID = " + this.GameData.m_cBackGround + "\n背景音樂ID = " + this.GameData.m_cBackMusic +"\n歷史記錄 = " + szHistory + "\n主遊戲的odds = " + iG_ArrayToString.toString( this.GameData.m_vecOddsList ), false );
        }
        else
        {
            // Enum.GetName returns the member name, or null when the code is not defined in the
            // enum. The confirm button returns to the game selection.
            TopViewModel.Instance().ShowMessageUI( TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, System.Enum.GetName( typeof( Monkey3D_Protocol.EM_PLAYER_JOINROOM_ERROR ), (int)cAck ), new TopViewModel.TopMenuEventDelegate( Monkey3D.Monkey3D_Client.Instance.OnReturnSelectGame ), null, 0, null );
        }
    }

    /// <summary>
    /// MONKEY3D_G2U_GAME_BETTING
    /// 開始下注
    /// </summary>
    public void Recv_GameBetting( Command data )
    {
        // The main game's state when betting opens decides whether this client plays the round.
        // IDLE, or EXCEPTION with the result stage at WAIT_RECV_BETTING, clears the three error
        // flags and joins. Any other state, such as a previous round still on screen, sets
        // m_bWaitNextRound.
        switch ( Monkey3D_MainGame.Instance.stu )
        {
        case Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE:
            GameData.m_bWaitNextRound = false;
            GameData.m_bRecvBetErr = false;
            GameData.m_bFinalBetErr = false;
            break;
        case Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_EXCEPTION:
            if ( Monkey3D_MainGame.Instance.m_stateResult.m_sStu == Mk3D_StateResult.State.WAIT_RECV_BETTING )
            {
                GameData.m_bWaitNextRound = false;
                GameData.m_bRecvBetErr = false;
                GameData.m_bFinalBetErr = false;
            }
            else
                GameData.m_bWaitNextRound = true;
            break;
        default:
            GameData.m_bWaitNextRound = true;
            break;
        }
        // dgBetting runs before the body is read, so its handler still sees the previous round's
        // number, history and odds in GameData.
        if ( this.dgBetting != null )
        {
            this.dgBetting();
        }

        // A client that sits out at once sends an empty round-end bet for this round so the server is
        // not left waiting. Only the round number of the body is read in this case.
        this.GameData.m_uiRoundNo = data.ReadUint32();
        if ( this.GameData.m_bWaitNextRound )
        {
            _sendLogMsg( "Recv_GAME_BETTING but waitNextRound" );

            iG04_BetInfo betInfo = new iG04_BetInfo();
            // Total 0 with the ROUND_END state. Send_Bet reads m_uiRoundNo from the same
            // singleton, which was just updated, so the empty bet carries this round's number.
            Monkey3D_Join_Send.Instance.Send_Bet( betInfo, 0, (sbyte)Monkey3D_Protocol.EM_BET_STATE.EM_BET_STATE_ROUND_END );
            return;
        }

        // The remaining fields follow the server's write order: history, odds, then the seed.
        this.GameData.m_vecHistoryItem = data.ReadVector<iG04_HistoryItem>();
        this.GameData.m_vecOddsList = data.ReadVector<int>();
        // Stored for the visual effects; Recv_Drawing replaces the seed again with the one it
        // receives.
        this.GameData.setRandomSeed( data.ReadInt32() );
        
        Mk3D_GlobalResource.Instance.m_txtRoundNo.text = this.DEF_ROUNDNO_PREFIX + this.GameData.m_uiRoundNo;

        string szHistory = string.Empty;
        for ( int i = 0, iLen = this.GameData.m_vecHistoryItem.Count; i < iLen; i++ )
        {
            szHistory += this.GameData.m_vecHistoryItem[ i ].toString();
            if ( i < iLen - 1 )
            {
                szHistory += ", ";
            }
        }
        trace( "█ Recv_GAME_BETTING 開始押注\n局號 = " + this.GameData.m_uiRoundNo + "\n歷史記錄 = " + szHistory + "\n主遊戲的odds = " + iG_ArrayToString.toString( this.GameData.m_vecOddsList ) + "\n視效表現同步亂數 = " + GameData.m_iRandomSeed );
    }

    /// <summary>
    /// MONKEY3D_G2U_BET_ACK
    /// 下注結果(失敗直接斷線, 好處為不用多判斷是否失敗)
    /// </summary>
    public void Recv_BetAck( Command data )
    {
        // 因應GR斷線漏包
        if ( Monkey3D_MainGame.Instance.stu == Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE && this.dgNotRecvBetting != null )
        {
            // An idle main game when a bet ack arrives means the betting message was missed.
            // dgNotRecvBetting is called before the ack is handled. The stop-betting, drawing and
            // resulting handlers open with the same check.
            this.dgNotRecvBetting();
        }

        uint uiRound = data.ReadUint32();
        // A stale round returns before anything else is read, so the rest of the message is
        // dropped.
        if ( !this._chkRoundNo( uiRound, "MONKEY3D_G2U_BET_ACK" ) )
        {
            return;
        }
        // Once an unknown ack code has set m_bRecvBetErr, every later ack is ignored until
        // Recv_GameBetting clears the flag at a new round.
        if ( this.GameData.m_bRecvBetErr )
            return;

        // The server writes the sbyte code as an unsigned byte, so the cast restores negative
        // codes: -1 is sent as 255 and read back as -1.
        sbyte cBetAck = (sbyte)data.ReadUint8();
        this.GameData.m_betInfo = data.ReadObject<iG04_BetInfo>();
        this.GameData.m_iTotalBet = data.ReadInt32();
        this.GameData.m_cBetState = data.ReadInt8();         // 1.押注中(未結束), 2.當局押注結算(可以開始計算並開獎)
        bool bSucess = false;
        bool bReBet = false;
        bool bGsNotRecvBet = false;
        // Success sets bSucess and GAME_NORUN sets bReBet. RESULTING sets bGsNotRecvBet. Any other
        // code sets m_bRecvBetErr and passes all three flags as false.
        switch ( cBetAck )
        {
        case Monkey3D_Protocol.EM_BET_REQ_ERROR_CODE.EM_BET_SUCCESS:
            bSucess = true;         // 下注成功
            break;
        case Monkey3D_Protocol.EM_BET_REQ_ERROR_CODE.EM_BET_ERROR_GAME_NORUN:
            bReBet = true;          // 時間結束
            break;
        case Monkey3D_Protocol.EM_BET_REQ_ERROR_CODE.EM_BET_ERROR_RESULTING:
            bGsNotRecvBet = true;   // GS尚未取到Paytable
            break;
        default:
            this.GameData.m_bRecvBetErr = true;
            break;
        }

        // Every outcome except success and rebet counts as a final bet error, so both RESULTING
        // and unknown codes set it.
        if ( !bSucess && !bReBet )
        {
            this.GameData.m_bFinalBetErr = true;
        }

        if ( this.dgBetAck != null )
        {
            this.dgBetAck( bSucess, bReBet, bGsNotRecvBet );
        }

        trace( "█ MONKEY3D_G2U_BET_ACK 押注結果\n局號 = " + this.GameData.m_uiRoundNo + "\n下注結果 = " + cBetAck + "\n押注情形 = " + this.GameData.m_betInfo.toString() + "\n總押注 = " + this.GameData.m_iTotalBet + "\n押注時機 = " + this.GameData.m_cBetState );
    }

    /// <summary>
    /// MONKEY3D_G2U_GAME_STOP_BETTING
    /// 停止押注
    /// </summary>
    public void Recv_StopBetting( Command data )
    {
        // 因應GR斷線漏包
        if ( Monkey3D_MainGame.Instance.stu == Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE && this.dgNotRecvBetting != null )
        {
            this.dgNotRecvBetting();
        }
        
        uint uiRound = data.ReadUint32();
        if ( !this._chkRoundNo( uiRound, "MONKEY3D_G2U_GAME_STOP_BETTING" ) )
        {
            return;
        }

        // 判斷目前狀態
        if ( Monkey3D_MainGame.Instance.stu == Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_BETTING )
        {
            if ( this.dgStopBetting != null )
            {
                this.dgStopBetting();
            }            
        }
        else if ( Monkey3D_MainGame.Instance.stu == Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE && !this.GameData.m_bWaitNextRound )
        {
            // Idle but still playing this round: the server log records it, then dgBetting and
            // dgSkipToDrawing run in that order.
            _sendLogMsg( "No bet state to show Spin" );

            // 可能卡住還沒跑完開始沒下注, 所以需要跳過
            if ( this.dgBetting != null )
            {
                this.dgBetting();
            }
            if ( this.dgSkipToDrawing != null )
            {
                this.dgSkipToDrawing();
            }
        }
        // 不可能會有這種狀況(但還是做判斷)
        else if ( Monkey3D_MainGame.Instance.stu != Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE )
        {
            // Any other non-idle state is reported to the server and the client sits out the
            // round. Idle and already waiting does nothing but the trace.
            Monkey3D_Join_Send.Instance.Send_Client_Log( "Recv_GAME_STOP_BETTING , " + Monkey3D_MainGame.Instance.stu );
            this.GameData.m_bWaitNextRound = true;
        }
        trace( "█ MONKEY3D_G2U_GAME_STOP_BETTING 停止押注" );
    }

    /// <summary>
    /// MONKEY3D_G2U_GAME_DRAWING
    /// 戰鬥(跑了可以開始顯示戰鬥畫面, 因為跑燈秒數是動態所以用這方法判斷)
    /// </summary>
    public void Recv_Drawing( Command data )
    {
        // 因應GR斷線漏包
        if ( Monkey3D_MainGame.Instance.stu == Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE && this.dgNotRecvBetting != null )
        {
            this.dgNotRecvBetting();
        }
        
        // The whole body is read before the round check, so background and music can still be kept
        // when the round does not match.
        uint uiRound = data.ReadUint32();
        iG04_PrizeInfo prizeInfo = data.ReadObject<iG04_PrizeInfo>();
        int iRandomSeed = data.ReadInt32();
        int iBgIdx = data.ReadInt8();
        int iBgmIdx = data.ReadInt8();
        
        // On a round mismatch, background and music go straight into the fields, skipping
        // setBackGround and setBackMusic, so the previous-value fields keep their old values. The
        // drawing ack is still sent so the server's flow continues.
        if ( !this._chkRoundNo( uiRound, "MONKEY3D_G2U_GAME_DRAWING" ) )
        {
            // 讓畫面與狀態可以保持同步
            this.GameData.m_cBackGround = iBgIdx;
            this.GameData.m_cBackMusic = iBgmIdx;

            Monkey3D_Join_Send.Instance.Send_Drawing_Ack();
            return;
        }

        // The setters keep the previous background and music. The prize stays in GameData for the
        // later stages.
        GameData.m_prizeInfo = prizeInfo;
        GameData.setRandomSeed( iRandomSeed );
        GameData.setBackGround( iBgIdx );
        GameData.setBackMusic( iBgmIdx );
        
        // 因reject情況是在GS而送不到client這邊
        if ( Monkey3D_MainGame.Instance.stu == Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_BETTING ||
            ( Monkey3D_MainGame.Instance.stu == Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE && !this.GameData.m_bWaitNextRound ) )
        {
            // BETTING, or IDLE while still playing, shows the drawing through dgDrawing. This
            // branch sends no drawing ack.
            if ( this.dgDrawing != null )
            {
                this.dgDrawing();
            }
        }
        else
        {
            // Other states: a non-idle state is logged and the client sits out. The ack is then
            // sent at once in every case of this branch.
            if ( Monkey3D_MainGame.Instance.stu != Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE )
            {
                Monkey3D_Join_Send.Instance.Send_Client_Log( "Recv_GAME_DRAWING, " + Monkey3D_MainGame.Instance.stu );
                this.GameData.m_bWaitNextRound = true;
            }
            Monkey3D_Join_Send.Instance.Send_Drawing_Ack();
        }
        trace( "█ MONKEY3D_G2U_GAME_DRAWING 開獎(開始跑燈)\n局號 = " + this.GameData.m_uiRoundNo + "\n開獎資訊 = " + GameData.m_prizeInfo.toString() + "\n視效表現同步亂數 = " + GameData.m_iRandomSeed + "\n背景ID = " + GameData.m_cBackGround + "\n背景音樂ID = " + GameData.m_cBackMusic );
    }

    /// <summary>
    /// MONKEY3D_G2U_GAME_RESULTING
    /// 結算(得獎結果顯示)
    /// </summary>
    public void Recv_Resulting( Command data )
    {
        // 因應GR斷線漏包
        if ( Monkey3D_MainGame.Instance.stu == Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE && this.dgNotRecvBetting != null )
        {
            this.dgNotRecvBetting();
        }
        
        uint uiRound = data.ReadUint32();
        // A stale round returns with no resulting ack, unlike the drawing handler, which still
        // acks.
        if ( !this._chkRoundNo( uiRound, "MONKEY3D_G2U_GAME_RESULTING" ) )
        {
            return;
        }

        // Read in the order total, main, baccarat, bonus. The local server writes the total as
        // main plus baccarat and always sends 0 for the bonus.
        this.GameData.m_iTotalWin = data.ReadInt32();
        this.GameData.m_iMainWin = data.ReadInt32();
        this.GameData.m_iBaccaratWin = data.ReadInt32();
        this.GameData.m_iBonusWin = data.ReadInt32();

        // 因reject情況是在GS而送不到client這邊
        if ( Monkey3D_MainGame.Instance.stu == Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_SCORE )
        {
            // Only the SCORE state shows the result normally.
            if ( this.dgResulting != null )
            {
                this.dgResulting();
            }
        }
        else
        {
            // A BETTING state still shows the result through dgResulting before the client sits
            // out. Every non-idle state is logged, and every state other than SCORE sends the ack
            // here.
            if ( Monkey3D_MainGame.Instance.stu != Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE )
            {
                if ( Monkey3D_MainGame.Instance.stu == Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_BETTING &&
                    this.dgResulting != null )
                {
                    this.dgResulting();                    
                }
                
                Monkey3D_Join_Send.Instance.Send_Client_Log( "Recv_GAME_RESULTING, " + Monkey3D_MainGame.Instance.stu );
                this.GameData.m_bWaitNextRound = true;
            }
            Monkey3D_Join_Send.Instance.Send_Resulting_Ack();
        }
        trace( "█ MONKEY3D_G2U_GAME_RESULTING 得獎結果(結算)\n局號 = " + this.GameData.m_uiRoundNo + "\n總贏分 = " + this.GameData.m_iTotalWin + "\n主遊戲贏分 = " + this.GameData.m_iMainWin + "\n百家樂贏分 = " + this.GameData.m_iBaccaratWin + "\n彩金贏分 = " + this.GameData.m_iBonusWin );
    }

    #endregion Recv-------------------------------------------------------------------------

    /// <summary>
    /// This compares with the round stored by the last betting or join message. m_iRoundNoErr
    /// limits the server log to one per round.
    /// </summary>
    private bool _chkRoundNo( uint recvRoundNo, string recvType )
    {
        uint iNowRoundNo = this.GameData.m_uiRoundNo;
        if ( iNowRoundNo != recvRoundNo )
        {
            trace( "██ " + recvType + " uiRoundNo ErrrecvRoundNo = " + recvRoundNo + " now uiRoundNo = " + iNowRoundNo, true, DebugConsole.MessageType.WARNING );
            
            // Example: the current round is 12 and two messages for round 11 arrive. The first
            // logs and stores 12; the second only traces. The int and uint operands are both
            // widened to long, so the values compare directly.
            if ( GameData.m_iRoundNoErr != iNowRoundNo )
            {
                GameData.m_iRoundNoErr = (int)iNowRoundNo;
                _sendLogMsg( "RoundNo Err! nowNo = " + iNowRoundNo + ", recvNo = " + recvRoundNo + ", state = " + System.Enum.GetName( typeof( Monkey3D_Protocol.EM_GAME_STATE ), Monkey3D.Monkey3D_MainGame.Instance.stu ) );
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sends the text to the server as a client log message.
    /// </summary>
    private void _sendLogMsg( string sz )
    {
        Monkey3D_Join_Send.Instance.Send_Client_Log( sz );
    }

    private void trace( string msg, bool bShowTime = true, DebugConsole.MessageType msgType = DebugConsole.MessageType.INPUT )
    {
        // Prefixes the local clock time when bShowTime is true.
        string szLog = ( bShowTime ? System.DateTime.Now + " " : string.Empty ) + msg;
        DebugConsole.Log( szLog, msgType );
    }
}

/// <summary>
/// game發送request
/// </summary>
public class Monkey3D_Join_Send
{
    /// <summary>
    /// 作弊m_cheatKey = MONKEY3D_ME_CHEAT.INCLUDE_ALL可以包含全部並可逐步驟開獎
    /// 作弊m_cheatKey = MONKEY3D_ME_CHEAT.EXCLUDE_ALL會隨機開獎
    /// </summary>
    private readonly string[] ARR_SZ_CHEAT_KEY = new string[]
    {
        "一般獎",           // MONKEY3D_ME_CHEAT.NOMRAL = 0
        "七十二變",         // MONKEY3D_ME_CHEAT.SEVENTYTWO_TRANSFORMRTION
        "封神",             // MONKEY3D_ME_CHEAT.FUN_GODS
        "二連",             // MONKEY3D_ME_CHEAT.DOUBLE            
        "三連",             // MONKEY3D_ME_CHEAT.THREE             
        "四連",             // MONKEY3D_ME_CHEAT.FOUR              
        "仙女散花",         // MONKEY3D_ME_CHEAT.FOR_FAIRY_SCATTERING
        "縱橫四海",         // MONKEY3D_ME_CHEAT.CROSSWISE
        "四大天王",         // MONKEY3D_ME_CHEAT.FOR_BIG_SKY_KING  
        "牛魔王全中",       // MONKEY3D_ME_CHEAT.ALL_COW_DEVIL     
        "悟淨全中",         // MONKEY3D_ME_CHEAT.ALL_WUJING        
        "八戒全中",         // MONKEY3D_ME_CHEAT.ALL_EIGHT         
        "悟空全中",         // MONKEY3D_ME_CHEAT.ALL_MONKEY        
        "紅色全中",         // MONKEY3D_ME_CHEAT.ALL_RED           
        "綠色全中",         // MONKEY3D_ME_CHEAT.ALL_GREEN         
        "黃色全中",         // MONKEY3D_ME_CHEAT.ALL_YELLOW        
        "四海歸一",         // MONKEY3D_ME_CHEAT.IN_ALL            
        "連線彩金",         // MONKEY3D_ME_CHEAT.CONTINUE_JACKPOT            
        "打輸二郎神",       // MONKEY3D_ME_CHEAT.LOSE2DOG
        "打輸海龍王",       // MONKEY3D_ME_CHEAT.LOSE2KING
        "打輸鐵扇公主",     // MONKEY3D_ME_CHEAT.LOSE2GIRL
        "打輸蜘蛛精"        // MONKEY3D_ME_CHEAT.LOSE2SPIDER
    };

    private static Monkey3D_Join_Send m_Instance = new Monkey3D_Join_Send();
    /// <summary>
    /// 單件
    /// </summary>
    public static Monkey3D_Join_Send Instance
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// Sets both the network send and the local server's receive handler on the shared
    /// iG_cmdSender.
    /// </summary>
    public void init()
    {
        iG_cmdSender.Instance.setSendFunc( Monkey3D.Monkey3D_Client.Instance.SendCommand, Monkey3D_LocalSever.Instance.OnRecvClientCommand );
    }

    #region --- Send ---
    /// <summary>
    /// MONKEY3D_U2G_JOIN_ROOM_REQ 1
    /// 加入遊戲(只要進入遊戲只會發一次過來)
    /// </summary>
    public void Send_Join_Room()
    {
        // The body is a single int, the client version counter. int.Parse throws FormatException
        // if that counter is not a plain integer.
        Command cmd = new Command( (byte)ProtocolID.MONKEY3D_U2G_JOIN_ROOM_REQ );
        cmd.WriteInt32(int.Parse(igamingslib.Version.COUNTER));
        this.sendCommand( cmd, "Send_Join_Room", DebugConsole.MessageType.OUTPUT );
    }

    /// <summary>
    /// MONKEY3D_U2G_BET_REQ 10
    /// 押注
    /// </summary>
    public void Send_Bet( iG04_BetInfo betInfo, int iTotalBet, sbyte cBetState )
    {
        // Layout: round, bet info, total, state, the order _Send_BetAck reads. The round comes
        // from GameData, so it is whatever the last betting or join message stored.
        Command cmd = new Command( (byte)ProtocolID.MONKEY3D_U2G_BET_REQ );
        cmd.WriteUint32( Monkey3D_GameData.Instance.m_uiRoundNo );
        cmd.WriteObject<iG04_BetInfo>( betInfo );
        cmd.WriteInt32( iTotalBet );
        cmd.WriteInt8( cBetState );
        // In the log, the IDLE bet state counts as a normal bet and any other value as the final
        // bet.
        this.sendCommand( cmd, "--- Send_Bet 傳送押注數 ---"
            + "\n押注情形 = " + betInfo.toString()
            + "\n總押注 = " + iTotalBet
            + "\n時機 = " + ( cBetState == (sbyte)Monkey3D_Protocol.EM_BET_STATE.EM_BET_STATE_IDLE ? "一般押注" : "最終押注" ), DebugConsole.MessageType.OUTPUT );
    }

    /// <summary>
    ///    MONKEY3D_U2G_GAME_DRAWING_ACK   4
    /// </summary>
    public void Send_Drawing_Ack()
    {
        Command cmd = new Command( (byte)ProtocolID.MONKEY3D_U2G_GAME_DRAWING_ACK );
        // Both acks carry only the current round number.
        cmd.WriteUint32( Monkey3D_GameData.Instance.m_uiRoundNo );
        this.sendCommand( cmd, "--- MONKEY3D_U2G_GAME_DRAWING_ACK 傳送跑燈(&戰鬥)流程顯示完畢 ---", DebugConsole.MessageType.OUTPUT );
    }
    /// <summary>
    ///    MONKEY3D_U2G_GAME_RESULTING_ACK   5
    /// </summary>
    public void Send_Resulting_Ack()
    {
        Command cmd = new Command( (byte)ProtocolID.MONKEY3D_U2G_GAME_RESULTING_ACK );
        cmd.WriteUint32( Monkey3D_GameData.Instance.m_uiRoundNo );
        this.sendCommand( cmd, "--- MONKEY3D_U2G_GAME_RESULTING_ACK 傳送結算流程顯示完畢 ---", DebugConsole.MessageType.OUTPUT );
    }

    /// <summary>
    /// MONKEY3D_U2G_CHEAT_REQ 30
    /// 作弊
    /// </summary>
    public void Send_Cheat( sbyte cheatKey )
    {
        Command cmd = new Command( (byte)ProtocolID.MONKEY3D_U2G_CHEAT_REQ );
        cmd.WriteInt8( cheatKey );
        // -1 means no key. Other values index the 22 labels, so a key outside -1 to 21 throws
        // IndexOutOfRangeException before anything is sent.
        string szCheatKey = cheatKey == -1 ? "無cheatkey" : ARR_SZ_CHEAT_KEY[ cheatKey ];
        
        this.sendCommand( cmd, "--- MONKEY3D_U2G_CHEAT_REQ --- ♥ " + szCheatKey + " ♥", DebugConsole.MessageType.WARNING );
    }

    /// <summary>
    /// MONKEY3D_U2G_CLIENT_LOG 40
    /// Log
    /// </summary>
    public void Send_Client_Log( string sz )
    {
        Command cmd = new Command( (byte)ProtocolID.MONKEY3D_U2G_CLIENT_LOG );
        // Written as wide UTF-8, the same string type the local server reads back.
        cmd.WriteString( sz, Gt2.Serialization.StringType.WIDE_UTF8 );
        this.sendCommand( cmd, "--- MONKEY3D_U2G_CLIENT_LOG --- " + sz, DebugConsole.MessageType.WARNING );
    }

    #endregion Send-------------------------------------------------------------------------

    private void sendCommand( Command cmd, string msg, DebugConsole.MessageType msgType = DebugConsole.MessageType.OUTPUT )
    {
        // Logged with a timestamp before it is handed to the shared sender.
        DebugConsole.Log( System.DateTime.Now + " " + msg, msgType );
        iG_cmdSender.Instance.SendToServerCommand( cmd );
    }
}

public class Monkey3D_LocalSever
{
    /// <summary>
    /// The shared sender that pushes every reply toward the client.
    /// </summary>
    private iG_cmdSender m_cmdSender;
    /// <summary>
    /// Used as the bet time in the theme, as the delay passed to iG_AfterCall, and as the count of
    /// starting history rows (10).
    /// </summary>
    private const int BETTING_TIME = 10;
    /// <summary>
    /// Starts at 1 and is advanced only by _nextRound.
    /// </summary>
    private uint m_uiRoundNo = 1;
    private List<iG04_HistoryItem> m_vecHistoryItem;
    /// <summary>
    /// Fifteen entries: indices 0 to 11 are the main spots (four characters by three colours), and
    /// 12 to 14 are the baccarat outcomes.
    /// </summary>
    private List<int> m_vecOddsList;
    // The round in play: bets are taken until the bet time ends, then the prize is drawn.
    private bool m_bBetting;
    /// <summary>
    /// The bet accepted this round. _Send_GameBetting replaces it with a new empty bet at every
    /// round start.
    /// </summary>
    private iG04_BetInfo m_betInfo;
    /// <summary>
    /// Drawn when betting stops, then read by _Send_GameResulting, _isHit and _nextRound.
    /// </summary>
    private iG04_PrizeInfo m_prizeInfo;
    // The prize type or enemy forced on the next drawing (Monkey3D_Protocol.MONKEY3D_ME_CHEAT), -1 for none.
    private sbyte m_cCheatKey = -1;

    private static Monkey3D_LocalSever m_Instance = new Monkey3D_LocalSever();
    public static Monkey3D_LocalSever Instance
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// Fills state only for the instance built by the static initializer, while m_Instance is still
    /// null.
    /// </summary>
    public Monkey3D_LocalSever()
    {
        if ( m_Instance == null )
        {
            this.m_cmdSender = iG_cmdSender.Instance;

            this.m_vecHistoryItem = new List<iG04_HistoryItem>();
            for ( int i = 0, iLen = BETTING_TIME; i < iLen; i++ )
            {
                iG04_HistoryItem item = new iG04_HistoryItem();
                // Random.Range with ints excludes the maximum: prize type 0 to 17, character 1 to
                // 4, colour 1 to 3, position 0 to 23, baccarat 0 to 2.
                item.m_cPrizeType = (sbyte)UnityEngine.Random.Range( 0, 18 );
                item.m_cSymbolPeople = (sbyte)UnityEngine.Random.Range( 1, 5 );
                item.m_cSymbolColor = (sbyte)UnityEngine.Random.Range( 1, 4 );
                item.m_cPosition = (sbyte)UnityEngine.Random.Range( 0, 24 );
                // Twenty-four lights, all 0 except a 1 at the drawn position; position 5 lights
                // only index 5.
                item.m_vecHitLight = new List<sbyte>( 24 );
                for ( int j = 0; j < 24; j++ )
                {
                    item.m_vecHitLight.Add( 0 );
                }
                item.m_vecHitLight[ item.m_cPosition ] = 1;
                item.m_cBaccaratPrize = (sbyte)UnityEngine.Random.Range( 0, 3 );
                this.m_vecHistoryItem.Add( item );
            }
            // Index 0 (character 1, colour 1) pays 35 times the bet, and index 13 (baccarat
            // outcome 1) pays 2 times.
            this.m_vecOddsList = new List<int>(){ 35, 31, 46, 17, 15, 23, 10, 9, 13, 6, 5, 8, 8, 2, 2 };
        }
    }

    #region --- SEND ---
    public void JoinLocalServer()
    {
        // Result code 0 followed by the theme, which is what Recv_JoinLobbyComplete reads.
        Command cmd = new Command( (uint)ProtocolID.MONKEY3D_G2U_JOIN_LOBBY_COMPLETE );
        cmd.WriteInt32( 0 );
        iG04_ThemeInfo item = new iG04_ThemeInfo();
        item.m_iBetTime = BETTING_TIME;
        item.m_iMinGate = 0;            // 下限
        item.m_iMaxGate = 300000;       // 上限
        item.m_iMinBet = 0;             // 最小押注
        item.m_iMaxBet = 0;             // 最大押注
        item.m_iMainMinBet = 1;         // 主遊戲單注最小押注
        item.m_iMainMaxBet = 300;       // 主遊戲單注最大押注
        item.m_iBaccaratMinBet = 1;       // 百家樂最小押注
        item.m_iBaccaratMaxBet = 1000;     // 百家樂最大押注
        item.m_iMoneyRatio = 10;            // 換分比例
        item.m_iIdleRound = 5;
        cmd.WriteObject<iG04_ThemeInfo>( item );
        this.m_cmdSender.SendToClientCommand( cmd );
    }

    /// <summary>
    /// 收到client command
    /// </summary>
    public void OnRecvClientCommand( Command cmd )
    {
        // The fake loop is join, then betting (its timer sends stop-betting and the drawing), then
        // drawing ack, then result, then the next round's betting.
        switch ( cmd.type )
        {
        // The join ack goes before betting, so the client has the round and history when betting
        // opens. Command types not listed here are ignored.
        case (uint)ProtocolID.MONKEY3D_U2G_JOIN_ROOM_REQ:
            this._showLog( "MONKEY3D_U2G_JOIN_ROOM_REQ", false );
            this.m_cmdSender.SendToClientCommand( this._Send_JoinRoomAck() );
            this.m_cmdSender.SendToClientCommand( this._Send_GameBetting() );
            break;
        case (uint)ProtocolID.MONKEY3D_U2G_BET_REQ:
            this._showLog( "MONKEY3D_U2G_BET_REQ", false );
            this.m_cmdSender.SendToClientCommand( this._Send_BetAck( cmd ) );
            break;
        case (uint)ProtocolID.MONKEY3D_U2G_GAME_DRAWING_ACK:
            this._showLog( "MONKEY3D_U2G_GAME_DRAWING_ACK", false );
            this.m_cmdSender.SendToClientCommand( this._Send_GameResulting() );
            break;
        case (uint)ProtocolID.MONKEY3D_U2G_GAME_RESULTING_ACK:
            this._showLog( "MONKEY3D_U2G_GAME_RESULTING_ACK", false );
            this._nextRound();
            this.m_cmdSender.SendToClientCommand( this._Send_GameBetting() );
            break;
        case (uint)ProtocolID.MONKEY3D_U2G_CHEAT_REQ:
            // The key waits here until the next prize is drawn.
            this.m_cCheatKey = cmd.ReadInt8();
            this._showLog( "MONKEY3D_U2G_CHEAT_REQ " + this.m_cCheatKey, false );
            break;
        case (uint)ProtocolID.MONKEY3D_U2G_CLIENT_LOG:
            this._showLog( "MONKEY3D_U2G_CLIENT_LOG " + cmd.ReadString( Gt2.Serialization.StringType.WIDE_UTF8 ), false );
            break;
        }
    }

    // MONKEY3D_G2U_JOIN_ROOM_ACK
    private Command _Send_JoinRoomAck()
    {
        // 通用
        Command cmd = new Command( (uint)ProtocolID.MONKEY3D_G2U_JOIN_ROOM_ACK );
        // Ack 0, then the round. Room and machine are both 1.
        cmd.WriteInt8( 0 );
        cmd.WriteUint32( this.m_uiRoundNo );
        cmd.WriteInt32( 1 );
        cmd.WriteInt32( 1 );
        // Range(0, 65535) gives 0 to 65534. Mod 3 gives background 0 to 2, and mod 6 gives music 0
        // to 5.
        cmd.WriteInt8( (sbyte)( UnityEngine.Random.Range( 0, ushort.MaxValue ) % 3 ) );
        cmd.WriteInt8( (sbyte)( UnityEngine.Random.Range( 0, ushort.MaxValue ) % 6 ) );
        cmd.WriteVector<iG04_HistoryItem>( this.m_vecHistoryItem );
        cmd.WriteVector<int>( this.m_vecOddsList );

        this._showLog( "MONKEY3D_G2U_JOIN_ROOM_ACK" );
        return cmd;
    }

    // MONKEY3D_G2U_GAME_BETTING
    private Command _Send_GameBetting()
    {
        // The round's bets are taken until the bet time ends.
        this.m_bBetting = true;
        // A new empty bet means nothing carries over between rounds. _stopBetting is scheduled
        // BETTING_TIME later.
        this.m_betInfo = new iG04_BetInfo();
        iG_AfterCall.Instance.call( BETTING_TIME, this._stopBetting );

        Command cmd = new Command( (uint)ProtocolID.MONKEY3D_G2U_GAME_BETTING );
        cmd.WriteUint32( this.m_uiRoundNo );
        cmd.WriteVector<iG04_HistoryItem>( this.m_vecHistoryItem );
        cmd.WriteVector<int>( this.m_vecOddsList );
        // The seed is 0 to 65535, since the maximum is excluded.
        cmd.WriteInt32( UnityEngine.Random.Range( 0, ushort.MaxValue + 1 ) );
        this._showLog( "MONKEY3D_G2U_GAME_BETTING" );
        return cmd;
    }

    // MONKEY3D_G2U_GAME_STOP_BETTING
    private Command _Send_GameStopBetting()
    {
        Command cmd = new Command( (uint)ProtocolID.MONKEY3D_G2U_GAME_STOP_BETTING );
        cmd.WriteUint32( this.m_uiRoundNo );
        this._showLog( "MONKEY3D_G2U_GAME_STOP_BETTING" );
        return cmd;
    }

    // MONKEY3D_G2U_BET_ACK
    private Command _Send_BetAck( Command cmd )
    {
        // The bet replaces the player's bet of this round while betting is open.
        cmd.ReadUint32();
        // Read in Send_Bet's order. The round and the client's total are read only to move past
        // them.
        iG04_BetInfo betInfo = cmd.ReadObject<iG04_BetInfo>();
        cmd.ReadInt32();
        sbyte cBetState = cmd.ReadInt8();
        // Defaults to GAME_NORUN, which the client treats as a rebet. Only open betting replaces
        // the stored bet and answers success.
        sbyte cAck = Monkey3D_Protocol.EM_BET_REQ_ERROR_CODE.EM_BET_ERROR_GAME_NORUN;
        if ( this.m_bBetting )
        {
            this.m_betInfo = betInfo;
            cAck = Monkey3D_Protocol.EM_BET_REQ_ERROR_CODE.EM_BET_SUCCESS;
        }
        Command cmdAck = new Command( (uint)ProtocolID.MONKEY3D_G2U_BET_ACK );
        cmdAck.WriteUint32( this.m_uiRoundNo );
        cmdAck.WriteUint8( (byte)cAck );
        // The ack echoes the stored bet, so a late bet gets back the last accepted one. The total
        // is the sum of its m_vecBet.
        cmdAck.WriteObject<iG04_BetInfo>( this.m_betInfo );
        cmdAck.WriteInt32( this.m_betInfo.m_vecBet.Sum() );
        cmdAck.WriteInt8( cBetState );
        this._showLog( "MONKEY3D_G2U_BET_ACK" );
        return cmdAck;
    }

    // MONKEY3D_G2U_GAME_DRAWING
    private Command _Send_GameDrawing()
    {
        // The prize is kept for the resulting message and _nextRound.
        this.m_prizeInfo = this._drawPrize();
        Command cmd = new Command( (uint)ProtocolID.MONKEY3D_G2U_GAME_DRAWING );
        cmd.WriteUint32( this.m_uiRoundNo );
        cmd.WriteObject<iG04_PrizeInfo>( this.m_prizeInfo );
        cmd.WriteInt32( UnityEngine.Random.Range( 0, ushort.MaxValue + 1 ) );
        // Background 0 to 2 and music 0 to 5, the same ranges as the join ack.
        cmd.WriteInt8( (sbyte)UnityEngine.Random.Range( 0, 3 ) );
        cmd.WriteInt8( (sbyte)UnityEngine.Random.Range( 0, 6 ) );
        this._showLog( "MONKEY3D_G2U_GAME_DRAWING" );
        return cmd;
    }

    // MONKEY3D_G2U_GAME_RESULTING
    private Command _Send_GameResulting()
    {
        // Each hit spot pays its bet times its odds; there is no jackpot here.
        int iMainWin = 0;
        // Spot i maps to character i/3+1 and colour i%3+1. For example, i = 0 with a bet of 5 on a
        // hit pays 5 × 35 = 175.
        for ( int i = 0; i < 12; i++ )
        {
            if ( this._isHit( i / 3 + 1, i % 3 + 1 ) )
                iMainWin += this.m_betInfo.m_vecBet[ i ] * this.m_vecOddsList[ i ];
        }
        // Baccarat outcome 0 to 2 maps to index 12 to 14. Outcome 1 with a bet of 10 pays 10 × 2 =
        // 20. m_vecBet must hold at least 15 entries.
        int iBaccarat = 12 + this.m_prizeInfo.m_cBaccaratPrize;
        int iBaccaratWin = this.m_betInfo.m_vecBet[ iBaccarat ] * this.m_vecOddsList[ iBaccarat ];
        Command cmd = new Command( (uint)ProtocolID.MONKEY3D_G2U_GAME_RESULTING );
        cmd.WriteUint32( this.m_uiRoundNo );
        cmd.WriteInt32( iMainWin + iBaccaratWin );
        cmd.WriteInt32( iMainWin );
        cmd.WriteInt32( iBaccaratWin );
        // The bonus win is always 0.
        cmd.WriteInt32( 0 );
        this._showLog( "MONKEY3D_G2U_GAME_RESULTING" );
        return cmd;
    }
    #endregion --- SEND ---

    // The bet time is over: betting stops and the drawing follows.
    private void _stopBetting( object data )
    {
        // Closing betting first makes later bets answer GAME_NORUN. Stop-betting is sent before
        // the drawing, the order the client's handlers expect.
        this.m_bBetting = false;
        this.m_cmdSender.SendToClientCommand( this._Send_GameStopBetting() );
        this.m_cmdSender.SendToClientCommand( this._Send_GameDrawing() );
    }

    // A random character, colour, light, baccarat and enemy; a cheat key forces the prize type or the enemy.
    private iG04_PrizeInfo _drawPrize()
    {
        iG04_PrizeInfo prize = new iG04_PrizeInfo();
        // The prize type is set only by a cheat key. Character, colour, position and baccarat are
        // drawn with the same ranges as the starting history.
        prize.m_cSymbolPeople = (sbyte)UnityEngine.Random.Range( 1, 5 );
        prize.m_cSymbolColor = (sbyte)UnityEngine.Random.Range( 1, 4 );
        prize.m_cPosition = (sbyte)UnityEngine.Random.Range( 0, 24 );
        prize.m_cBaccaratPrize = (sbyte)UnityEngine.Random.Range( 0, 3 );
        // One enemy slot, 0 to 3.
        prize.m_vecEnemySlot = new List<sbyte>(){ (sbyte)UnityEngine.Random.Range( 0, 4 ) };
        // Keys from LOSE2DOG up pick the enemy by offset: LOSE2DOG gives slot 0 and LOSE2DOG + 2
        // gives slot 2. Lower non-negative keys set the prize type.
        if ( this.m_cCheatKey >= (sbyte)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.LOSE2DOG )
            prize.m_vecEnemySlot[ 0 ] = (sbyte)( this.m_cCheatKey - (sbyte)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.LOSE2DOG );
        else if ( this.m_cCheatKey >= 0 )
            prize.m_cPrizeType = this.m_cCheatKey;
        // The key is reset so a cheat affects only one drawing.
        this.m_cCheatKey = -1;
        return prize;
    }

    // A main spot is hit by the drawn character and colour, or by an "all" prize of its character or colour.
    private bool _isHit( int iPeople, int iColor )
    {
        // An ALL character type hits every colour of one character: ALL_MONKEY gives character 1,
        // and each lower key gives the next one. An ALL colour type hits every character of one
        // colour: ALL_RED gives colour 1. Otherwise only the exact character and colour hit.
        int iType = this.m_prizeInfo.m_cPrizeType;
        if ( iType >= (int)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.ALL_COW_DEVIL && iType <= (int)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.ALL_MONKEY )
            return iPeople == (int)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.ALL_MONKEY + 1 - iType;
        if ( iType >= (int)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.ALL_RED && iType <= (int)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.ALL_YELLOW )
            return iColor == iType - (int)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.ALL_RED + 1;
        return iPeople == this.m_prizeInfo.m_cSymbolPeople && iColor == this.m_prizeInfo.m_cSymbolColor;
    }

    // The drawn prize goes first in the history (ten rows kept) and the round number moves on.
    private void _nextRound()
    {
        // Copies the drawn prize into a new history row.
        iG04_HistoryItem item = new iG04_HistoryItem();
        item.m_cPrizeType = this.m_prizeInfo.m_cPrizeType;
        item.m_cSymbolPeople = this.m_prizeInfo.m_cSymbolPeople;
        item.m_cSymbolColor = this.m_prizeInfo.m_cSymbolColor;
        item.m_cPosition = this.m_prizeInfo.m_cPosition;
        // Twenty-four zeros with a 1 at the drawn position.
        item.m_vecHitLight = new List<sbyte>( new sbyte[ 24 ] );
        item.m_vecHitLight[ item.m_cPosition ] = 1;
        item.m_cBaccaratPrize = this.m_prizeInfo.m_cBaccaratPrize;
        // Inserting at the front and removing the last row keeps the count at 10, newest first.
        this.m_vecHistoryItem.Insert( 0, item );
        this.m_vecHistoryItem.RemoveAt( this.m_vecHistoryItem.Count - 1 );
        // The next betting message carries this new round number.
        this.m_uiRoundNo++;
    }

    private void _showLog( string msg, bool bRes = true )
    {
        // true marks an outgoing message as send, false marks an incoming one as recv.
        if ( bRes )
            UnityEngine.Debug.LogWarning( "◇ send " + msg );
        else
            UnityEngine.Debug.LogWarning( "◆ recv " + msg );
    }
}
