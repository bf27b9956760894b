/*
 * Stands in for the game server offline: one shared instance builds four test seats and one main
 * script, answers client requests through OnRecvClientCommand and replies via iG_cmdSender. Shot
 * and blast replies share one credit pool and one bullet-ID counter. A game-info request starts a
 * timer cycle that ends each main script after 300 seconds, sends script 0, advances the ID and
 * starts the next script 15 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Gt2.Common;


/*
 * 控制主流程
 * */
public class OK2_LocalSever {
	
	private readonly float			DEF_MAIN_SCRIPT_LONG		= 300f;					// ScriptTime 300f = 5分鐘
	private readonly float			DEF_CHGSTG_TIME				= 15f;					// 換主劇本中，隔15秒後會再換下一個主劇本
	private readonly int			DEF_MAIN_SCRIPT_Frame		= 0;					// Script開端時間
	/// <summary>
	/// Wrap size for the script ID, which is mapped to ID % 24 + 1, so 24 becomes 1 and 7 becomes
	/// 8.
	/// </summary>
	private readonly int			DEF_MAIN_SCRIPT_NUM			= 24;					// Script數量
	/// <summary>
	/// Sub-script ID that _addFishToStg adds five seconds into each main script.
	/// </summary>
	private readonly int			DEF_BOMB_GROUP_ID			= 196;					// 爆炸魚魚群的固定 ID
	
	
	// [LocalSever]
	private iG_cmdSender					m_cmdSender;								// 模擬伺服器
	
	private int						m_iRatio					= 1;
	private int 					m_iRoomID					= 1234;
	private int						m_iPlayerMax				= 4;
	/// <summary>
	/// One credit pool for every seat: shots subtract their bet and blasts add 100 per fish, while
	/// each seat's m_iCredit keeps its starting value.
	/// </summary>
	private int						m_iCurCredit				= 100000;
	/// <summary>
	/// Allowed bets; the first entry, 25, is each test seat's starting bet.
	/// </summary>
	private List<int>				m_vecCreditBetRange;
	
	/// <summary>
	/// Left at 0, so the game-info reply reports seat 0.
	/// </summary>
	private sbyte					m_cPlayerID;
	
	private List<iG06_PlayerInfo>	m_vecPlayerInfo;
	/// <summary>
	/// Holds one entry, which _Send_ScriptUpdate rewrites in place and which both game-info and
	/// script-update replies serialize.
	/// </summary>
	private List<iG06_MainScriptInfo>  m_vecMainScript;
	/// <summary>
	/// Incremented before use, so the first bullet gets ID 1; shot replies and bullet updates share
	/// this counter.
	/// </summary>
	private int						m_iBulletID					= 0;
	
	private IEnumerator				m_delayChtStg;										// 切換主劇本中的 coroutine
	
	
	// [ Singleton ]
	private static OK2_LocalSever 	m_Instance					= new OK2_LocalSever();
	
	public static OK2_LocalSever Instance
	{
		get {
			return OK2_LocalSever.m_Instance;
		}
	}

	
	// [ Initialization ]
	public OK2_LocalSever()
	{
		// True only while the static field is still being initialized, so only the singleton gets
		// its sender, seats and script.
		if (null == OK2_LocalSever.m_Instance)
		{
			this.m_cmdSender = iG_cmdSender.Instance;
			
			this.m_vecCreditBetRange = new List<int>(){25,50,100,200,300,500,1000,2000};
			this.m_vecPlayerInfo = new List<iG06_PlayerInfo>();
			
			// 建立玩家資訊
			for (int i=0; i < m_iPlayerMax; i++)
			{
				// Seat i is named tester_i and starts with gun 0, bet 25 and 100000 credit.
				iG06_PlayerInfo tmpPlayerInfo 	= new iG06_PlayerInfo();
				tmpPlayerInfo.m_cPlayerID		= (sbyte)i;
				tmpPlayerInfo.m_vUserName		= "tester_" + i;
				tmpPlayerInfo.m_cGunID			= 0;
				tmpPlayerInfo.m_iBet			= this.m_vecCreditBetRange[0];

				tmpPlayerInfo.m_cSetLastFishID	= 23;
				tmpPlayerInfo.m_dMoney			= iG_RatioCtrl.creditToCent(this.m_iCurCredit, this.m_iRatio);
				tmpPlayerInfo.m_iCredit			= this.m_iCurCredit;
				this.m_vecPlayerInfo.Add(tmpPlayerInfo);	
			}
			
			this.m_vecMainScript = new List<iG06_MainScriptInfo>();
			iG06_MainScriptInfo mainScriptInfo	= new iG06_MainScriptInfo();
			mainScriptInfo.m_iMainScriptID		= OK2_GlobalResource.Instance.LocalTestScriptID;
			mainScriptInfo.m_iMainScriptFrame	= DEF_MAIN_SCRIPT_Frame;
			mainScriptInfo.m_iMainScriptSceneID	= 0;
			mainScriptInfo.m_iSubScriptID		= new List<int>();
			mainScriptInfo.m_iSubScriptTimeRec	= new List<int>();
			this.m_vecMainScript.Add(mainScriptInfo);			
		}
	}
	
	
	/// <summary>
	/// Sends the lobby-join reply: a success code, then theme settings holding the ratio, gate
	/// limits, bet range and four fixed odds lists.
	/// </summary>
	public void JoinLocalServer()
	{
		// 這邊是假設Server進入的部分要送什麼
		Command cmdSend							= new Command((byte) OK2_Protocol.OCEANKING2_G2U_JOIN_LOBBY_COMPLETE);
		cmdSend.WriteInt32((int) OK2_Protocol.EM_JOIN_ERROR.PLAYER_JOINROOM_SUCCESS);
		
		iG06_ThemeSettings 	tmpThemeSetting		= new iG06_ThemeSettings();
		tmpThemeSetting.m_iRatio				= this.m_iRatio;
		tmpThemeSetting.m_iMaxBet				= 0;
		tmpThemeSetting.m_iMaxGate				= 300000;
		tmpThemeSetting.m_iMinGate				= 0;
		tmpThemeSetting.m_vecCreditBetRange		= this.m_vecCreditBetRange;
		tmpThemeSetting.m_vecFishOddsTableSmallMin	 = 	new List<int>(){2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 10, 10, 10, 20, 30, 100, 100, 100, 100, 100, 100, 0, 0, 0};
		tmpThemeSetting.m_vecFishOddsTableSmallMax	 = 	new List<int>(){2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 30, 30, 30, 60, 100, 100, 500, 500, 500, 500, 500, 0, 0, 0};
		tmpThemeSetting.m_vecFishOddsTableBigMin	 = 	new List<int>(){2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 0, 0, 0, 20, 20, 20, 30, 60, 350, 100, 100, 100, 100, 100, 0, 0, 0};
		tmpThemeSetting.m_vecFishOddsTableBigMax	 = 	new List<int>(){2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 0, 0, 0, 60, 60, 60, 100, 200, 350, 800, 800, 800, 800, 800, 0, 0, 0};
		cmdSend.WriteObject<iG06_ThemeSettings>(tmpThemeSetting);
		
		this._showLog("OCEANKING2_G2U_JOIN_LOBBY_COMPLETE");
		this.m_cmdSender.SendToClientCommand(cmdSend);
	}
	
	/// <summary>
	/// Types other than game info, shoot and blast are ignored; the shoot and blast replies read
	/// the rest of the command's payload.
	/// </summary>
	public void OnRecvClientCommand(Gt2.Common.Command cmd)
	{
		uint cmdType							= cmd.type;
		switch (cmdType)
		{
			case (uint) OK2_Protocol.OCEANKING2_U2G_GAME_INFO_REQ:
				this._showLog("OCEANKING2_U2G_GAME_INFO_REQ", false);
				// 傳主角資訊、所有玩家資訊、主劇本腳本
				this.m_cmdSender.SendToClientCommand(this._Send_GameInfoAck());
				
				// 設定切換主劇本的敵魚群 Delay function
				this.m_delayChtStg	= iG_AfterCall.Instance.call(DEF_MAIN_SCRIPT_LONG, this._waitToChtStg);
				// The bomb group joins five seconds in; each game-info request starts new timers
				// and overwrites the stored one.
				iG_AfterCall.Instance.call(5f, this._addFishToStg);
				break;
			
			case (uint) OK2_Protocol.OCEANKING2_U2G_SHOOT_REQ:
				this._showLog("OCEANKING2_U2G_SHOOT_REQ", false);
				this.m_cmdSender.SendToClientCommand(this._Send_ShootAck(cmd));
				break;
			
			case (uint) OK2_Protocol.OCEANKING2_U2G_BLAST_REQ:
				this._showLog("OCEANKING2_U2G_BLAST_REQ", false);
				this.m_cmdSender.SendToClientCommand(this._Send_BlastAck(cmd));
				break;
		}
		
	}
	
	/*
	 * 回傳遊戲初始狀態
	 * */
	private Command _Send_GameInfoAck()
	{
		this._showLog("_Send_GameInfoAck");
		// 這邊是假設Server進入的部分要送什麼
		Command cmdSend						= new Command((byte) OK2_Protocol.OCEANKING2_G2U_GAME_INFO_ACK);
		// The order is status, room ID, seat count, local seat, main scripts, players, then a
		// fixed int list; the client must read it in the same order.
		cmdSend.WriteInt32((int) OK2_Protocol.EM_BET_ERROR.BET_RESULT_SUCCESS);
		cmdSend.WriteInt32(this.m_iRoomID);
		cmdSend.WriteInt32(this.m_iPlayerMax);
		cmdSend.WriteInt8(this.m_cPlayerID);
		cmdSend.WriteVector<iG06_MainScriptInfo>(this.m_vecMainScript);
		cmdSend.WriteVector<iG06_PlayerInfo>(this.m_vecPlayerInfo);
		
		cmdSend.WriteVector<int>(new List<int>(){2, 4, 6, 8, 10});
		
		this._showLog("OCEANKING2_G2U_GAME_INFO_ACK");
		return cmdSend;
	}
	
	/*
	 * 回傳玩家狀態
	 * */
	private void _Send_PlayerUpdate(object obj=null)
	{
		this._showLog("_Send_PlayerUpdate");
		Command cmdSend					= new Command((byte) OK2_Protocol.OCEANKING2_G2U_PLAYER_UPDATE);
		cmdSend.WriteInt32((int) OK2_Protocol.EM_BET_ERROR.BET_RESULT_SUCCESS);
		
		this._showLog("OCEANKING2_G2U_PLAYER_UPDATE");
		this.m_cmdSender.SendToClientCommand(cmdSend);
	}
	
	/*
	 * 主劇本狀況
	 * */
	private void _Send_ScriptUpdate(int scriptID, int scriptTime=0, params int[] groupID)
	{
		// Rewrites entry 0 and sends it. With no group IDs both sub-script lists are cleared;
		// otherwise each ID is paired with scriptTime, so (id, 5000, 196) gives [196] and [5000].
		this._showLog("_Send_ScriptUpdate ID = " + scriptID);
		this.m_vecMainScript[0].m_iMainScriptID			= scriptID;
		this.m_vecMainScript[0].m_iMainScriptFrame		= scriptTime;
		// The int overload excludes the maximum, so the scene ID is 0 to 5.
		this.m_vecMainScript[0].m_iMainScriptSceneID	= UnityEngine.Random.Range(0, 6);
		this.m_vecMainScript[0].m_iSubScriptID.Clear();
		this.m_vecMainScript[0].m_iSubScriptTimeRec.Clear();
		
		if (0 != groupID.Length)
		{
			for (int i=0, amount=groupID.Length; i < amount; i++)
			{
				this.m_vecMainScript[0].m_iSubScriptID.Add(groupID[i]);
				this.m_vecMainScript[0].m_iSubScriptTimeRec.Add(scriptTime);
			}
		}
		
		Command cmdSend								= new Command((byte) OK2_Protocol.OCEANKING2_G2U_SCRIPT_UPDATE);
		cmdSend.WriteInt32((int) OK2_Protocol.EM_BET_ERROR.BET_RESULT_SUCCESS);
		cmdSend.WriteVector<iG06_MainScriptInfo>(this.m_vecMainScript);
		
		this._showLog("OCEANKING2_G2U_SCRIPT_UPDATE");
		this.m_cmdSender.SendToClientCommand(cmdSend);
	}
	
	/// <summary>
	/// Sends the next script at frame 0, then queues the bomb group in 5 seconds and the script's
	/// end in 300.
	/// </summary>
	private void _sendMainStg(object obj=null)
	{
		this._Send_ScriptUpdate(OK2_GlobalResource.Instance.LocalTestScriptID);
		
		iG_AfterCall.Instance.call(5f, this._addFishToStg);
		this.m_delayChtStg	= iG_AfterCall.Instance.call(DEF_MAIN_SCRIPT_LONG, this._waitToChtStg);
	}
	
	private void _addFishToStg(object obj=null)
	{
		this._Send_ScriptUpdate(OK2_GlobalResource.Instance.LocalTestScriptID, 5000, DEF_BOMB_GROUP_ID);
	}
	
	/// <summary>
	/// Sends ID 0 with empty sub-scripts, advances the stored ID and schedules _sendMainStg in 15
	/// seconds.
	/// </summary>
	private void _waitToChtStg(object obj=null)
	{
		this._Send_ScriptUpdate(0);
		OK2_GlobalResource.Instance.LocalTestScriptID = OK2_GlobalResource.Instance.LocalTestScriptID%DEF_MAIN_SCRIPT_NUM + 1;
		this.m_delayChtStg	= iG_AfterCall.Instance.call(DEF_CHGSTG_TIME, this._sendMainStg);
	}
	
	/*
	 * 子彈狀態
	 * */
	private void _Send_BulletUpdate(object obj=null)
	{
		// Builds one bullet per seat with test values, so seat 3 gets gun 1, bet 150 and property
		// 0; the method then reschedules itself every second.
		Command cmdSend									= new Command((byte) OK2_Protocol.OCEANKING2_G2U_BULLET_UPDATE);
		cmdSend.WriteInt32((int)OK2_Protocol.EM_BET_ERROR.BET_RESULT_SUCCESS);
		List<iG06_BulletInfo>	newBulletInfo			= new List<iG06_BulletInfo>();
		for (int i=0; i < this.m_iPlayerMax; i++)
		{
			iG06_BulletInfo tmpBullet					= new iG06_BulletInfo();
			tmpBullet.m_cPlayerID						= (sbyte)i;
			tmpBullet.m_cGunID							= (sbyte)(i % 2);
			tmpBullet.m_iBet							= 50 * i;
			
			tmpBullet.m_cSetLastFishID					= 24;
			tmpBullet.m_iLocationX						= 10;
			tmpBullet.m_iLocationY						= 10;
			tmpBullet.m_iBulletID						= this.m_iBulletID += 1;
			tmpBullet.m_cBulletProperty					= (sbyte)(i % 3);
			newBulletInfo.Add(tmpBullet);	
		}
		cmdSend.WriteVector<iG06_BulletInfo>(newBulletInfo);
		this.m_cmdSender.SendToClientCommand(cmdSend);	
		iG_AfterCall.Instance.call(1f, this._Send_BulletUpdate);
	}
	
	/*
	 * 發射子彈的回應
	 * */
	private Command _Send_ShootAck(Command cmd)
	{
		this._showLog("_Send_ShootAck");
		// 讀取玩家發射時的資料
		sbyte			playerID				= cmd.ReadInt8();
		sbyte			gunID					= cmd.ReadInt8();
		int				bet						= cmd.ReadInt32();
		sbyte			setLastFishID			= cmd.ReadInt8();
		int				fishSerialID			= cmd.ReadInt32();
		int				shootX					= cmd.ReadInt32();
		int				shootY					= cmd.ReadInt32();
		sbyte			cBulletProperty			= cmd.ReadInt8();
		int				iStartLocationX			= cmd.ReadInt32();
		int				iStartLocationY			= cmd.ReadInt32();
		sbyte			cCrabUseNumber			= cmd.ReadInt8();
		
		// A bet the credit cannot pay is refused with CHARGE_FAILED and nothing is taken. Example:
		// 100000 - 2000 = 98000, but 0 - 2000 is refused.
		if (this.m_iCurCredit < bet)
		{
			return this._Send_ChargeFailed(cmd);
		}
		this.m_iCurCredit						= this.m_iCurCredit - bet;
		
		// 模擬查詢玩家的金額，會扣除該次的 Bullet 金額，並且回傳
		Command cmdSend							= new Command((byte) OK2_Protocol.OCEANKING2_G2U_SHOOT_ACK);
		// The reply carries the status, the bet taken and the credit left, then the bullet echoed
		// back with a new ID.
		cmdSend.WriteInt32((int) OK2_Protocol.EM_BET_ERROR.BET_RESULT_SUCCESS);
		cmdSend.WriteInt32(bet);
		cmdSend.WriteInt32(this.m_iCurCredit);
		
		iG06_BulletInfo newBullet				= new iG06_BulletInfo();
		newBullet.m_cPlayerID					= playerID;
		newBullet.m_cGunID						= gunID;
		newBullet.m_iBet						= bet;
		newBullet.m_cSetLastFishID				= setLastFishID;
		newBullet.m_iFishSerialID				= fishSerialID;
		newBullet.m_iLocationX					= shootX;
		newBullet.m_iLocationY					= shootY;
		newBullet.m_iBulletID					= this.m_iBulletID += 1;
		newBullet.m_cBulletProperty				= cBulletProperty;
		newBullet.m_iStartLocationX				= iStartLocationX;
		newBullet.m_iStartLocationY				= iStartLocationY;
		newBullet.m_cCrabUseNumber				= cCrabUseNumber;
		cmdSend.WriteObject<iG06_BulletInfo>(newBullet);
		
		this._showLog("OCEANKING2_G2U_SHOOT_ACK");
		return cmdSend;
	}
	
	/*
	 * Demo 用的，模擬餘額不足時
	 * */
	private Command _Send_ChargeFailed(Command cmd)
	{
		this._showLog("_Send_ChargeFailed");
		Command cmdSend							= new Command((byte)OK2_Protocol.OCEANKING2_G2U_CHARGE_FAILED);
		cmdSend.WriteInt32((int) OK2_Protocol.EM_BET_ERROR.BET_RESULT_NOMONEY);
		this._showLog("OCEANKING2_G2U_CHARGE_FAILED");
		return cmdSend;
	}
	
	/*
	 * 子彈爆炸的回應
	 * */
	private Command _Send_BlastAck(Command cmd)
	{
		this._showLog("_Send_BlastAck");
		
		sbyte			playerID				= cmd.ReadInt8();
		int				bulletID				= cmd.ReadInt32();
		sbyte			bulletProperty			= cmd.ReadInt8();
		iG06_BlastInfo	sBlastInfo				= cmd.ReadObject<iG06_BlastInfo>();
		
		Command cmdSend							= new Command((byte) OK2_Protocol.OCEANKING2_G2U_BLAST_ACK);
		cmdSend.WriteInt32((int) OK2_Protocol.EM_BET_ERROR.BET_RESULT_SUCCESS);
		
		iG06_BlastResultInfo newBlastResult		= new iG06_BlastResultInfo();
		newBlastResult.m_cPlayerID				= playerID;
		// The bet comes from the local fort, not from the request.
		newBlastResult.m_iBet					= OK2_GlobalResource.Instance.FortMgr.myFort.Bet;
		newBlastResult.m_iBulletID				= bulletID;
		newBlastResult.m_cBulletProperty		= bulletProperty;
		newBlastResult.m_iPlayerState			= 0;
		newBlastResult.m_iRushTime				= 0;
		newBlastResult.m_iRushOdds				= 0;
		newBlastResult.m_sDieResult				= new iG06_DieResult();
		newBlastResult.m_sDieResult.m_vecDieFishInfo	= new List<iG06_DieFishInfo>();
		bool tmpHasNiceFish						= false;
		// Each hit fish dies with win 100 and odds 10, so three hits add 300 to the credit; an
		// empty list adds nothing and keeps state 0.
		for (int i=0, amount=sBlastInfo.m_vecHitFishInfo.Count; i < amount; i++)
		{
			iG06_DieFishInfo tmpDieFish			= new iG06_DieFishInfo();
			iG06_HitFishInfo tmpHitFish			= sBlastInfo.m_vecHitFishInfo[i];
			tmpDieFish.m_iFishIndexID			= tmpHitFish.m_iFishIndexID;
			tmpDieFish.m_iFishNowDieNowWin		= 100;
			tmpDieFish.m_iFishNowOdds			= 10;
			tmpDieFish.m_iFishSerialID			= tmpHitFish.m_iFishSerialID;
			newBlastResult.m_sDieResult.m_vecDieFishInfo.Add(tmpDieFish);
			// The win goes to the credit, so the next SHOOT_ACK counts it.
			this.m_iCurCredit					+= tmpDieFish.m_iFishNowDieNowWin;
			
			if (tmpHitFish.m_iFishIndexID == 24)
			{
				tmpHasNiceFish					= true;
			}
		}
		
		// 打到幸運魚 -> 玩家狀態設為 10
		if (tmpHasNiceFish == true)
		{
			newBlastResult.m_iPlayerState		= 10;
		}
		
		cmdSend.WriteObject<iG06_BlastResultInfo>(newBlastResult);
		
		this._showLog("OCEANKING2_G2U_BLAST_ACK");
		return cmdSend;
	}
	
	private void _showLog(string msg, bool isRes=true)
	{
	}
	
	/*
	 * 跳過此次目前主劇本
	 * */
	public void skipThisStg()
	{
		// Stops the pending timer, if any, and ends the current script at once; the next script
		// starts 15 seconds later.
		if (null != this.m_delayChtStg)
		{
			iG_AfterCall.Instance.StopCoroutine(this.m_delayChtStg);
		}
		this.m_delayChtStg	= null;
		this._waitToChtStg();
	}
}
