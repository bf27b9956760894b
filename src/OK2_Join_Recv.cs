using Gt2.Common;

/// <summary>
/// Takes the server's OceanKing2 G2U messages and hands each to the classes that use it.
/// </summary>
public class OK2_Join_Recv
{
	private static OK2_Join_Recv m_Instance = new OK2_Join_Recv();
	public static OK2_Join_Recv Instance
	{
		get { return m_Instance; }
	}

	public void OnRecvCommand(Command cmd)
	{
		switch (cmd.type)
		{
			case (uint)OK2_Protocol.OCEANKING2_G2U_JOIN_LOBBY_COMPLETE:
				Recv_JoinLobbyComplete(cmd);
				break;
			case (uint)OK2_Protocol.OCEANKING2_G2U_GAME_INFO_ACK:
				Recv_GameInfoAck(cmd);
				break;
			case (uint)OK2_Protocol.OCEANKING2_G2U_SCRIPT_UPDATE:
				Recv_ScriptUpdate(cmd);
				break;
			case (uint)OK2_Protocol.OCEANKING2_G2U_SHOOT_ACK:
				Recv_ShootAck(cmd);
				break;
			case (uint)OK2_Protocol.OCEANKING2_G2U_CHARGE_FAILED:
				DebugConsole.LogWarning("Recv_CHARGE_FAILED result = " + cmd.ReadInt32());
				break;
			case (uint)OK2_Protocol.OCEANKING2_G2U_BLAST_ACK:
				Recv_BlastAck(cmd);
				break;
		}
	}

	/// <summary>
	/// OCEANKING2_G2U_JOIN_LOBBY_COMPLETE: the theme settings and the ratio.
	/// </summary>
	public void Recv_JoinLobbyComplete(Command cmd)
	{
		int iRet = cmd.ReadInt32();
		if (iRet != (int)OK2_Protocol.EM_JOIN_ERROR.PLAYER_JOINROOM_SUCCESS)
		{
			DebugConsole.LogError("Recv_JOIN_LOBBY_COMPLETE failed: " + (OK2_Protocol.EM_JOIN_ERROR)iRet);
			return;
		}
		OK2_GameData.Instance.m_sThemeSetting = cmd.ReadObject<iG06_ThemeSettings>();
		iG_RatioCtrl.Instance.Ratio = OK2_GameData.Instance.m_sThemeSetting.m_iRatio;
		DebugConsole.Log("Recv_JOIN_LOBBY_COMPLETE ratio = " + iG_RatioCtrl.Instance.Ratio + ", bets = " + iG_ArrayToString.toString(OK2_GameData.Instance.m_sThemeSetting.m_vecCreditBetRange));
		OK2_MainGame.Instance.onJoinLobby();
	}

	/// <summary>
	/// OCEANKING2_G2U_GAME_INFO_ACK: the room, my seat, the main script and the players.
	/// </summary>
	public void Recv_GameInfoAck(Command cmd)
	{
		OK2_GameData GameData = OK2_GameData.Instance;
		cmd.ReadInt32();
		GameData.m_iRoomID = cmd.ReadInt32();
		cmd.ReadInt32();
		GameData.m_cPlayerID = cmd.ReadInt8();
		GameData.m_vecMainScript = cmd.ReadVector<iG06_MainScriptInfo>();
		GameData.m_vecPlayerInfo = cmd.ReadVector<iG06_PlayerInfo>();
		// Five ints the client does not use
		cmd.ReadVector<int>();
		iG06_PlayerInfo me = GameData.m_vecPlayerInfo.Find(p => p.m_cPlayerID == GameData.m_cPlayerID);
		DebugConsole.Log("Recv_GAME_INFO_ACK room = " + GameData.m_iRoomID + ", seat = " + GameData.m_cPlayerID + ", credit = " + me.m_iCredit + ", bet = " + me.m_iBet);
		OK2_MainGame.Instance.onGameInfo();
	}

	/// <summary>
	/// OCEANKING2_G2U_SCRIPT_UPDATE: a new main script, the break (ID 0), or sub scripts added.
	/// </summary>
	public void Recv_ScriptUpdate(Command cmd)
	{
		cmd.ReadInt32();
		OK2_GameData.Instance.m_vecMainScript = cmd.ReadVector<iG06_MainScriptInfo>();
		iG06_MainScriptInfo info = OK2_GameData.Instance.m_vecMainScript[0];
		DebugConsole.Log("Recv_SCRIPT_UPDATE script = " + info.m_iMainScriptID + ", scene = " + info.m_iMainScriptSceneID + ", sub = " + iG_ArrayToString.toString(info.m_iSubScriptID));
		OK2_MainGame.Instance.onMainScript(info);
	}

	/// <summary>
	/// OCEANKING2_G2U_SHOOT_ACK: the bet taken, the credit left and the bullet with its ID.
	/// </summary>
	public void Recv_ShootAck(Command cmd)
	{
		cmd.ReadInt32();
		int iBet = cmd.ReadInt32();
		int iCredit = cmd.ReadInt32();
		iG06_BulletInfo bullet = cmd.ReadObject<iG06_BulletInfo>();
		DebugConsole.Log("Recv_SHOOT_ACK bullet = " + bullet.m_iBulletID + ", bet = " + iBet + ", credit = " + iCredit);
		OK2_GlobalResource GR = OK2_GlobalResource.Instance;
		if (bullet.m_cBulletProperty == GR.AllFishMgr.DEF_BULLET_CRAB)
			GR.AllFishMgr.onCrabShootAck(bullet);
		else
			GR.FortMgr.m_vecFort[bullet.m_cPlayerID].onShootAck(iCredit, bullet);
	}

	/// <summary>
	/// OCEANKING2_G2U_BLAST_ACK: the fish the blast killed and their wins.
	/// </summary>
	public void Recv_BlastAck(Command cmd)
	{
		cmd.ReadInt32();
		iG06_BlastResultInfo result = cmd.ReadObject<iG06_BlastResultInfo>();
		string szDie = string.Empty;
		foreach (iG06_DieFishInfo die in result.m_sDieResult.m_vecDieFishInfo)
			szDie += " fish " + die.m_iFishIndexID + " #" + die.m_iFishSerialID + " wins " + die.m_iFishNowDieNowWin;
		DebugConsole.Log("Recv_BLAST_ACK bullet = " + result.m_iBulletID + ", state = " + result.m_iPlayerState + ":" + szDie);
		OK2_GlobalResource.Instance.AllFishMgr.onBlast(result);
	}
}
