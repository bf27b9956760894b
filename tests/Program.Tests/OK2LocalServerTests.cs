/*
 * Runs the local OK2 server inside the test process. The constructor builds a minimal resource
 * object whose fort bets 50 with local script ID 7, routes iG_cmdSender's sends into
 * OK2_LocalSever.OnRecvClientCommand and collects every reply in m_recv. Requests are written
 * field by field and replies read back in order, so each Read must match the reply's layout
 * exactly. Host.Run advances time, letting delayed replies and scheduled script updates arrive.
 */
using System.Collections.Generic;
using Gt2.Common;
using UnityEngine;
using Xunit;

// OK2_LocalSever driven through iG_cmdSender in local mode; its replies are read back with the iG06_* records.
public class OK2LocalServerTests
{
	/// <summary>
	/// Replies in arrival order. Reply clears this list, but tests that read several updates index
	/// into it directly.
	/// </summary>
	readonly List<Command> m_recv = new List<Command>();
	readonly OK2_GlobalResource m_res;

	public OK2LocalServerTests()
	{
		Host.Reset();
		ThemeTestHost.UseLocalMode(true);
		Host.BeginScene();
		var go = new GameObject("OK2_GlobalResource");
		m_res = go.AddComponent<OK2_GlobalResource>();
		m_res.FortMgr = go.AddComponent<OK2_FortMgr>();
		m_res.FortMgr.myFort = new GameObject("fort").AddComponent<OK2_fortHnd>();
		// The blast test expects this fort bet (50) in its result, not any bet carried in the
		// request.
		m_res.FortMgr.myFort.Bet = 50;
		// The rotation test expects main script 7 first, and this value to have advanced to 8
		// after the break.
		m_res.LocalTestScriptID = 7;
		Host.EndScene();
		// The second argument routes every outgoing command straight into the local server.
		iG_cmdSender.Instance.setSendFunc(null, OK2_LocalSever.Instance.OnRecvClientCommand);
		iG_cmdSender.Instance.setRecvFunc(cmd => m_recv.Add(cmd));
	}

	Command Reply(Command request)
	{
		// Clearing first means the single-reply check below only sees this request's answer.
		m_recv.Clear();
		iG_cmdSender.Instance.SendToServerCommand(request);
		Host.Run(0.2f);
		// A request that yields no reply, or more than one within 0.2 s, fails here.
		Assert.Single(m_recv);
		return m_recv[0];
	}

	[Fact]
	public void JoinAndGameInfoCarryThemeSettingsScriptAndPlayers()
	{
		// The join goes to the server directly rather than through Reply, so its reply is read
		// from m_recv[0].
		OK2_LocalSever.Instance.JoinLocalServer();
		Host.Run(0.2f);
		Command join = m_recv[0];
		Assert.Equal((uint) OK2_Protocol.OCEANKING2_G2U_JOIN_LOBBY_COMPLETE, join.type);
		Assert.Equal(0, join.ReadInt32());
		var theme = join.ReadObject<iG06_ThemeSettings>();
		Assert.Equal(1, theme.m_iRatio);
		Assert.Equal(300000, theme.m_iMaxGate);
		Assert.Equal(new List<int> { 25, 50, 100, 200, 300, 500, 1000, 2000 }, theme.m_vecCreditBetRange);
		Assert.Equal(27, theme.m_vecFishOddsTableSmallMax.Count);
		Assert.Equal(350, theme.m_vecFishOddsTableBigMin[21]);

		Command info = Reply(new Command(OK2_Protocol.OCEANKING2_U2G_GAME_INFO_REQ));
		Assert.Equal((uint) OK2_Protocol.OCEANKING2_G2U_GAME_INFO_ACK, info.type);
		// Room ID 1234 is the value the theme tests later find in the game data.
		Assert.Equal(new[] { 0, 1234, 4 }, new[] { info.ReadInt32(), info.ReadInt32(), info.ReadInt32() });
		Assert.Equal(0, info.ReadInt8());
		Assert.Single(info.ReadVector<iG06_MainScriptInfo>());
		List<iG06_PlayerInfo> players = info.ReadVector<iG06_PlayerInfo>();
		Assert.Equal(4, players.Count);
		Assert.Equal("tester_3", players[3].m_vUserName);
		Assert.Equal(3, players[3].m_cPlayerID);
		Assert.Equal(25, players[3].m_iBet);
		Assert.Equal(23, players[3].m_cSetLastFishID);
		Assert.Equal(100000.0, players[3].m_dMoney);
		Assert.Equal(new List<int> { 2, 4, 6, 8, 10 }, info.ReadVector<int>());
	}

	[Fact]
	public void ShootChargesTheBetAndEchoesTheBulletWithTheNextId()
	{
		// Two identical shots, so the differences between them isolate the charge and the bullet
		// counter.
		int[] credit = new int[2], bulletID = new int[2];
		for (int i = 0; i < 2; i++)
		{
			var req = new Command(OK2_Protocol.OCEANKING2_U2G_SHOOT_REQ);
			req.WriteInt8(0); req.WriteInt8(1); req.WriteInt32(200); req.WriteInt8(5); req.WriteInt32(77);
			// The first byte is not echoed in the bullet; the remaining fields come back in the
			// same order, with m_iCrabLastTimes as 0.
			req.WriteInt32(-30); req.WriteInt32(40); req.WriteInt8(2); req.WriteInt32(3); req.WriteInt32(4); req.WriteInt8(1);
			Command ack = Reply(req);
			Assert.Equal((uint) OK2_Protocol.OCEANKING2_G2U_SHOOT_ACK, ack.type);
			Assert.Equal(0, ack.ReadInt32());
			Assert.Equal(200, ack.ReadInt32());
			credit[i] = ack.ReadInt32();
			var bullet = ack.ReadObject<iG06_BulletInfo>();
			bulletID[i] = bullet.m_iBulletID;
			Assert.Equal(new[] { 1, 200, 5, 77, -30, 40, 2, 3, 4, 1, 0 }, new[] { bullet.m_cGunID, bullet.m_iBet, bullet.m_cSetLastFishID,
				bullet.m_iFishSerialID, bullet.m_iLocationX, bullet.m_iLocationY, bullet.m_cBulletProperty,
				bullet.m_iStartLocationX, bullet.m_iStartLocationY, bullet.m_cCrabUseNumber, bullet.m_iCrabLastTimes });
		}
		// Credit falls by the request bet, 200, from one ack to the next.
		Assert.Equal(credit[0] - 200, credit[1]);
		Assert.Equal(bulletID[0] + 1, bulletID[1]);
	}

	static Command BlastReq(params int[] fishIndex)
	{
		var blast = new iG06_BlastInfo();
		foreach (int f in fishIndex)
			blast.m_vecHitFishInfo.Add(new iG06_HitFishInfo { m_iFishIndexID = f, m_iFishSerialID = 100 + f });
		var req = new Command(OK2_Protocol.OCEANKING2_U2G_BLAST_REQ);
		// The header's 2, 9 and 1 reappear in the result as player ID, bullet ID and bullet
		// property.
		req.WriteInt8(2); req.WriteInt32(9); req.WriteInt8(1);
		req.WriteObject(blast);
		return req;
	}

	[Fact]
	public void BlastKillsEveryHitFishAtTheLocalBetAndFishIndex24SetsPlayerState()
	{
		Command ack = Reply(BlastReq(3, 24));
		Assert.Equal(0, ack.ReadInt32());
		var result = ack.ReadObject<iG06_BlastResultInfo>();
		Assert.Equal(new[] { 2, 50, 9, 1, 10, 0, 0 }, new[] { result.m_cPlayerID, result.m_iBet, result.m_iBulletID,
			result.m_cBulletProperty, result.m_iPlayerState, result.m_iRushTime, result.m_iRushOdds });
		List<iG06_DieFishInfo> dead = result.m_sDieResult.m_vecDieFishInfo;
		Assert.Equal(new[] { 3, 24 }, dead.ConvertAll(d => d.m_iFishIndexID));
		Assert.Equal(new[] { 103, 124 }, dead.ConvertAll(d => d.m_iFishSerialID));
		// Both fish die with the same win (100) and odds (10).
		Assert.All(dead, d => Assert.Equal((100, 10), (d.m_iFishNowDieNowWin, d.m_iFishNowOdds)));

		// An empty blast kills nothing and leaves the player state at 0, so the 10 above depends
		// on fish 24 being hit.
		ack = Reply(BlastReq());
		ack.ReadInt32();
		result = ack.ReadObject<iG06_BlastResultInfo>();
		Assert.Empty(result.m_sDieResult.m_vecDieFishInfo);
		Assert.Equal(0, result.m_iPlayerState);

		m_recv.Clear();
		// Sent directly because Reply would fail its single-reply check: no reply is expected.
		iG_cmdSender.Instance.SendToServerCommand(new Command(OK2_Protocol.OCEANKING2_U2G_CHEAT_REQ));
		Host.Run(0.2f);
		Assert.Empty(m_recv);
	}

	static iG06_MainScriptInfo ScriptUpdate(Command cmd)
	{
		Assert.Equal((uint) OK2_Protocol.OCEANKING2_G2U_SCRIPT_UPDATE, cmd.type);
		// Skips the leading int32 so the vector read lines up with the script list.
		cmd.ReadInt32();
		return cmd.ReadVector<iG06_MainScriptInfo>()[0];
	}

	[Fact]
	public void GameInfoStartsTheScriptRotationBombGroupBreakAndNextScript()
	{
		Reply(new Command(OK2_Protocol.OCEANKING2_U2G_GAME_INFO_REQ));
		m_recv.Clear();
		// About 5.2 s after the game info, the first update carries script 7 at frame 5000 with
		// sub-script 196.
		Host.Run(5.2f);
		iG06_MainScriptInfo bomb = ScriptUpdate(m_recv[0]);
		Assert.Equal((7, 5000), (bomb.m_iMainScriptID, bomb.m_iMainScriptFrame));
		Assert.Equal(new List<int> { 196 }, bomb.m_iSubScriptID);
		Assert.Equal(new List<int> { 5000 }, bomb.m_iSubScriptTimeRec);
		Assert.InRange(bomb.m_iMainScriptSceneID, 0, 5);

		m_recv.Clear();
		// Roughly 300 s in, a pause update with script 0 and no sub-scripts arrives, and the local
		// script ID has moved to 8.
		Host.Run(295f);
		iG06_MainScriptInfo pause = ScriptUpdate(m_recv[0]);
		Assert.Equal(0, pause.m_iMainScriptID);
		Assert.Empty(pause.m_iSubScriptID);
		Assert.Equal(8, m_res.LocalTestScriptID);

		m_recv.Clear();
		Host.Run(15f);
		// 15 s later script 8 starts at frame 0. m_recv is not cleared afterward, so the
		// sub-script update 5 s on is the second message.
		iG06_MainScriptInfo next = ScriptUpdate(m_recv[0]);
		Assert.Equal((8, 0), (next.m_iMainScriptID, next.m_iMainScriptFrame));
		Host.Run(5f);
		Assert.Equal(new List<int> { 196 }, ScriptUpdate(m_recv[1]).m_iSubScriptID);
	}
}
