/*
 * Drives the monkey3d theme in local mode, where each round runs betting, drawing and score on the
 * host clock. Some tests click through the shell and let Host.Run carry the round: 10 s of
 * betting, then about 3.2 s each for drawing and score. Other tests build Commands by hand and
 * hand them to Monkey3D_Client or Monkey3D_Join_Recv. Those start with Msg's type and round, then
 * write the fields in the order the receiver reads them. CatchSent swaps the local send so a test
 * can read back what the client answered, field by field in write order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gt2.Common;
using Monkey3D;
using UnityEngine;
using Xunit;

public class Monkey3DTests
{
	static Monkey3D_GameData Data { get { return Monkey3D_GameData.Instance; } }
	static Monkey3D_MainGame Game { get { return Monkey3D_MainGame.Instance; } }
	static Monkey3D_Join_Recv Recv { get { return Monkey3D_Join_Recv.Instance; } }

	public Monkey3DTests()
	{
		Host.Reset();
		ThemeTestHost.UseLocalMode(true);
		Example.Shell.Load("monkey3d");
		Data.m_iRoundNoErr = -1;
		Host.Run(0.5f);
	}

	/// <summary>
	/// The round number is the first field every hand-built message carries; callers append the
	/// rest after it.
	/// </summary>
	static Command Msg(ProtocolID type, uint round)
	{
		Command cmd = new Command((uint)type);
		cmd.WriteUint32(round);
		return cmd;
	}

	// Commands the client sends, taken before they reach the local server.
	static List<Command> CatchSent()
	{
		List<Command> sent = new List<Command>();
		// Each command the client sends from now on is added here as it goes; the list is returned
		// empty and fills during the test.
		iG_cmdSender.Instance.setSendLocalFunc(cmd => sent.Add(cmd));
		return sent;
	}

	static string Output(Action action)
	{
		// Console.Out is put back in finally, so a throwing action still leaves later output on
		// the real console.
		TextWriter stdout = Console.Out;
		StringWriter text = new StringWriter();
		Console.SetOut(text);
		try { action(); }
		finally { Console.SetOut(stdout); }
		return text.ToString();
	}

	/// <summary>
	/// Splitting on part gives one more piece than there are matches: "a x b x" split on "x" gives
	/// 3 pieces, so 2.
	/// </summary>
	static int Count(string text, string part) { return text.Split(part).Length - 1; }

	[Fact]
	public void JoinBringsTheThemeRoundHistoryAndOddsAndOpensBetting()
	{
		Assert.Equal(10, Data.m_ThemeSetting.m_iBetTime);
		Assert.Equal(0, Data.m_ThemeSetting.m_iMinGate);
		Assert.Equal(300000, Data.m_ThemeSetting.m_iMaxGate);
		Assert.Equal("Round No. " + Data.m_uiRoundNo, Mk3D_GlobalResource.Instance.m_txtRoundNo.text);
		Assert.Equal(10, Data.m_vecHistoryItem.Count);
		// One odds entry per bet spot, 15 in all; from index 12 on they are the baccarat spots.
		Assert.Equal(new List<int> { 35, 31, 46, 17, 15, 23, 10, 9, 13, 6, 5, 8, 8, 2, 2 }, Data.m_vecOddsList);
		Assert.Equal(Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_BETTING, Game.stu);
		Assert.Equal("BETTING 10 s", Game.m_txtState.text);
	}

	[Fact]
	public void RefusedRoomJoinShowsTheReasonAndConfirmingLeavesTheGame()
	{
		// A join ack holding an error code; the message label shows the code's enum name, and
		// confirming quits the application.
		Command cmd = new Command((uint)ProtocolID.MONKEY3D_G2U_JOIN_ROOM_ACK);
		cmd.WriteInt8((sbyte)Monkey3D_Protocol.EM_PLAYER_JOINROOM_ERROR.PLAYER_JOINROOM_CLIENT_VERSION_INVALID);
		Monkey3D_Client.Instance.OnCommand(cmd);
		Assert.Equal("PLAYER_JOINROOM_CLIENT_VERSION_INVALID", TopViewModel.Instance().m_lblMessage.text);
		Example.Shell.Execute("click ConfirmBtn");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void BetAddsTheMinimumMainBetWithinTheMaximumAndTheAckBringsTheTotal()
	{
		// With the maximum at 2, the three clicks leave the total capped at 2, all on spot 0.
		Data.m_ThemeSetting.m_iMainMaxBet = 2;
		for (int i = 0; i < 3; i++)
			Example.Shell.Execute("click BtnBet");
		Host.Run(0.2f);
		Assert.Equal(2, Data.m_iTotalBet);
		Assert.Equal(2, Data.m_betInfo.m_vecBet[0]);
		Assert.Equal("Bet 2", Game.m_txtBet.text);
	}

	[Fact]
	public void RoundWithoutABetSitsOutAndTheNextRoundBegins()
	{
		uint round = Data.m_uiRoundNo;
		// No bet is placed, so after 10.5 s the next round is already betting, and nothing is won
		// or shown.
		Example.Shell.Execute("cheat " + (int)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.LOSE2KING);
		// Sitting out, the client acks the drawing and the result at once: the next round opens at the bet time's end.
		Host.Run(10.5f);
		Assert.Equal(Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_BETTING, Game.stu);
		Assert.Equal(round + 1, Data.m_uiRoundNo);
		Assert.Equal(Monkey3D_Protocol.EM_POKER.DRAGON, Data.m_prizeInfo.m_vecEnemySlot[0]);
		Assert.Equal(0, Data.m_iTotalWin);
		Assert.Equal("", Game.m_txtPrize.text);
	}

	[Fact]
	public void PlayedRoundShowsTheDrawingPaysByTheOddsAndMovesOn()
	{
		uint round = Data.m_uiRoundNo;
		Example.Shell.Execute("cheat " + (int)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.ALL_MONKEY);
		for (int i = 0; i < 3; i++)
			Example.Shell.Execute("click BtnBet");
		// 10 s ends the betting and the drawing shows. About 3.2 s later the score shows, and
		// after another 3.2 s the next round opens with this round's prize first in the history.
		Host.Run(10f);
		Assert.Equal(Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_DRAWING, Game.stu);
		Assert.Equal((sbyte)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.ALL_MONKEY, Data.m_prizeInfo.m_cPrizeType);
		Assert.StartsWith("Prize 12: ", Game.m_txtPrize.text);
		Assert.Contains("music " + Data.m_cBackMusic, Game.m_txtPrize.text);
		Host.Run(3.2f);
		Assert.Equal(Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_SCORE, Game.stu);
		Assert.Equal(Mk3D_StateResult.State.SHOW_RESULT, Game.m_stateResult.m_sStu);
		// All Wukong (character 1) hits spot 0: 3 x 35.
		Assert.Equal(105, Data.m_iMainWin);
		Assert.Equal("Win 105: main 105, baccarat 0, bonus 0", Game.m_txtWin.text);
		Host.Run(3.2f);
		Assert.Equal(round + 1, Data.m_uiRoundNo);
		Assert.Equal((sbyte)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.ALL_MONKEY, Data.m_vecHistoryItem[0].m_cPrizeType);
		Assert.Equal(Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_BETTING, Game.stu);
	}

	[Fact]
	public void LocalServerPaysAnAllColourPrizeOnEverySpotOfThatColourAndTheDrawnBaccarat()
	{
		iG04_BetInfo bet = new iG04_BetInfo();
		// One unit each on spots 0, 1, 12, 13 and 14, and two on spot 9.
		bet.m_vecBet = new List<int> { 1, 1, 0, 0, 0, 0, 0, 0, 0, 2, 0, 0, 1, 1, 1 };
		Monkey3D_Join_Send.Instance.Send_Cheat((sbyte)Monkey3D_Protocol.MONKEY3D_ME_CHEAT.ALL_RED);
		Monkey3D_Join_Send.Instance.Send_Bet(bet, 7, (sbyte)Monkey3D_Protocol.EM_BET_STATE.EM_BET_STATE_IDLE);
		Host.Run(13.5f);
		// Red is colour 1: spots 0 and 9 (35 x 1 + 6 x 2); the baccarat spot drawn pays its odds.
		Assert.Equal(47, Data.m_iMainWin);
		// Spots 12 to 14 each hold 1, so the baccarat win is the drawn spot's odds times 1.
		Assert.Equal(Data.m_vecOddsList[12 + Data.m_prizeInfo.m_cBaccaratPrize], Data.m_iBaccaratWin);
		Assert.Equal(Data.m_iMainWin + Data.m_iBaccaratWin, Data.m_iTotalWin);
	}

	[Fact]
	public void MessagesOfAnotherRoundAreLoggedOncePerRoundAndClientLogsReachTheServer()
	{
		string output = Output(() =>
		{
			// Two messages of other rounds give a single RoundNo Err line, while the client log
			// reaches the server with its text.
			Example.Shell.Execute("stray 900");
			Example.Shell.Execute("stray 901");
			Example.Shell.Execute("log hello");
			Host.Run(0.3f);
		});
		Assert.Equal(1, Count(output, "recv MONKEY3D_U2G_CLIENT_LOG RoundNo Err!"));
		Assert.Contains("recv MONKEY3D_U2G_CLIENT_LOG hello", output);
		Assert.Equal(Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_BETTING, Game.stu);
	}

	[Fact]
	public void StopBettingWhileIdleCatchesUpTheMissedBetting()
	{
		// Forced to idle and not waiting, the client gets the stop of the current round's betting.
		Game.stu = Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE;
		Data.m_bWaitNextRound = false;
		List<Command> sent = CatchSent();
		Monkey3D_Client.Instance.OnCommand(Msg(ProtocolID.MONKEY3D_G2U_GAME_STOP_BETTING, Data.m_uiRoundNo));
		// Betting opened and closed at once; with no bet the client sits out.
		Assert.Single(sent);
		// The single command's first field is read back as a wide UTF-8 string.
		Assert.Equal("No bet state to show Spin", sent[0].ReadString(Gt2.Serialization.StringType.WIDE_UTF8));
		Assert.True(Data.m_bWaitNextRound);
		Assert.Equal(Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_IDLE, Game.stu);
	}

	static Command BetAck(uint round, byte code)
	{
		// Fields after the header: the code byte, an empty bet info, an int32 and an int8, in the
		// order Recv_BetAck reads them.
		Command cmd = Msg(ProtocolID.MONKEY3D_G2U_BET_ACK, round);
		cmd.WriteUint8(code);
		cmd.WriteObject(new iG04_BetInfo());
		cmd.WriteInt32(5);
		cmd.WriteInt8(1);
		return cmd;
	}

	[Fact]
	public void BetAckCodesMapToSuccessRebetAndErrorsAndAnUnknownCodeBlocksTheRound()
	{
		string got = null;
		Monkey3D_Join_Recv.dgBetCb main = Recv.dgBetAck;
		// The wrapper records the three flags as text and still calls the original, so the game
		// reacts as it would otherwise.
		Recv.dgBetAck = (ok, rebet, notRecv) => { got = ok + " " + rebet + " " + notRecv; main(ok, rebet, notRecv); };
		uint round = Data.m_uiRoundNo;
		// An ack for another round never reaches the callback.
		Recv.Recv_BetAck(BetAck(round + 1, 0));
		Assert.Null(got);
		Recv.Recv_BetAck(BetAck(round, 0));
		Assert.Equal("True False False", got);
		Recv.Recv_BetAck(BetAck(round, 1));
		Assert.Equal("False True False", got);
		Assert.False(Data.m_bFinalBetErr);
		// Code 0 gives ok, 1 gives rebet and 2 gives not-received. Only 2 sets the final bet
		// error, puts the game in EXCEPTION and leaves the result waiting for the next betting.
		Recv.Recv_BetAck(BetAck(round, 2));
		Assert.Equal("False False True", got);
		Assert.True(Data.m_bFinalBetErr);
		Assert.Equal(Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_EXCEPTION, Game.stu);
		Assert.Equal(Mk3D_StateResult.State.WAIT_RECV_BETTING, Game.m_stateResult.m_sStu);
		// After an unknown code the receive error is set, and from then on even code 0 is dropped.
		Recv.Recv_BetAck(BetAck(round, 99));
		Assert.True(Data.m_bRecvBetErr);
		got = null;
		Recv.Recv_BetAck(BetAck(round, 0));
		Assert.Null(got);
		// In the exception the round is acked by the receivers; the next betting takes the client back.
		Host.Run(10.5f);
		Assert.Equal(round + 1, Data.m_uiRoundNo);
		Assert.Equal(Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_BETTING, Game.stu);
		Assert.False(Data.m_bRecvBetErr);
	}

	[Fact]
	public void DrawingOfAnotherRoundKeepsItsBackgroundAndMusicAndIsAckedAtOnce()
	{
		int seed = Data.m_iRandomSeed;
		List<Command> sent = CatchSent();
		// A drawing five rounds ahead, with another seed, background 2 and music 5.
		Command cmd = Msg(ProtocolID.MONKEY3D_G2U_GAME_DRAWING, Data.m_uiRoundNo + 5);
		cmd.WriteObject(new iG04_PrizeInfo { m_vecEnemySlot = new List<sbyte> { 0 } });
		cmd.WriteInt32(seed + 1);
		cmd.WriteInt8(2);
		cmd.WriteInt8(5);
		Recv.Recv_Drawing(cmd);
		Assert.Equal(2, Data.m_cBackGround);
		Assert.Equal(5, Data.m_cBackMusic);
		// Background and music are taken but the seed is not, and the ack carries the client's own
		// round number, not the message's.
		Assert.Equal(seed, Data.m_iRandomSeed);
		Assert.Equal((uint)ProtocolID.MONKEY3D_U2G_GAME_DRAWING_ACK, sent[sent.Count - 1].type);
		Assert.Equal(Data.m_uiRoundNo, sent[sent.Count - 1].ReadUint32());
	}

	[Fact]
	public void ClientBusyAtBettingSitsOutWithAnEmptyFinalBetOfTheNewRound()
	{
		// Betting for the next round arrives while the client is still scoring.
		Game.stu = Monkey3D_Protocol.EM_GAME_STATE.EM_GAME_STATE_SCORE;
		uint round = Data.m_uiRoundNo + 1;
		List<Command> sent = CatchSent();
		Command cmd = Msg(ProtocolID.MONKEY3D_G2U_GAME_BETTING, round);
		cmd.WriteVector(new List<iG04_HistoryItem>());
		cmd.WriteVector(new List<int>());
		cmd.WriteInt32(1);
		Recv.Recv_GameBetting(cmd);
		Assert.True(Data.m_bWaitNextRound);
		// The last command sent is a bet request for the new round: an empty bet info, an int32 of
		// 0 and ROUND_END, read back in write order.
		Command bet = sent[sent.Count - 1];
		Assert.Equal((uint)ProtocolID.MONKEY3D_U2G_BET_REQ, bet.type);
		Assert.Equal(round, bet.ReadUint32());
		bet.ReadObject<iG04_BetInfo>();
		Assert.Equal(0, bet.ReadInt32());
		Assert.Equal((sbyte)Monkey3D_Protocol.EM_BET_STATE.EM_BET_STATE_ROUND_END, bet.ReadInt8());
	}
}
