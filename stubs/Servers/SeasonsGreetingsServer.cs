// Stand-in for SeasonsGreetings' game server, game id 1020 (SG_GameApp.GAME_ID), reached through the
// ClientNetwork stand-in. Invented rules:
// - Join: the line bets SlotServer.LINE_BET_RANGE and a random face for the cells to show.
// - A spin request holds the line bet; the spin costs 9 line bets. The face is 15 cells (row * 5 + column) of
//   symbols 0-8 (Define.REEL_ID: 0-6 the seven symbols, 7 the wild, 8 the free-game symbol), dealt or random.
// - Lines: the 9 lines of Define.LINE_DEF pay SlotServer.PAYTABLE line bets for 3, 4 and 5 of a kind from the
//   left, the wild standing for any symbol but the free-game one, which pays no line.
// - The prize type: 4, 5 or 6 for 3, 4 or 5 and more free-game symbols anywhere on the face (the free-game
//   prize; the free games themselves are not played, as the client has no free-game stage); else 1 when a
//   line wins; else 0. The win is paid at once.
using System;
using Gt2.Common;
using SeasonsGreetings;

public class SeasonsGreetingsServer : SlotServer
{
	public SeasonsGreetingsServer()
	{
		m_iWild = (int)Define.REEL_ID.WILD;
		m_aryScatter = new[] { (int)Define.REEL_ID.FREE };
	}

	public override void OnJoin()
	{
		CMD_JoinAck join = new CMD_JoinAck();
		join.m_lineBets.AddRange(LINE_BET_RANGE);
		for (int i = 0; i < 15; i++) join.m_face.Add((byte)UnityEngine.Random.Range(0, 9));
		Send(SG_GameApp.CMD_JOIN_ACK, join);
	}

	// The only request: a main-game spin.
	public override void OnCommand(Command cmd)
	{
		int lineBet = cmd.ReadInt32();
		m_iMoney -= lineBet * SG_GameApp.LINE_COUNT;
		int[] face = NextFace(15, 0, 9);
		CMD_MainSpinAck ack = new CMD_MainSpinAck();
		for (int line = 0; line < Define.LINE_DEF.Length; line++)
		{
			int count;
			int odds = LineWin(face, Define.LINE_DEF[line], out count);
			if (odds == 0) continue;
			ack.m_lineInfo.Add(new CMD_LineInfo { m_lineNo = line + 1, m_lineLen = count, m_lineWin = odds * lineBet });
			ack.m_totalWin += odds * lineBet;
		}
		int free = Array.FindAll(face, s => s == (int)Define.REEL_ID.FREE).Length;
		ack.m_prizeType = free >= 3 ? Math.Min(free, 5) + 1 : ack.m_lineInfo.Count > 0 ? 1 : 0;
		foreach (int s in face) ack.m_mainReelFace.Add((byte)s);
		m_iMoney += ack.m_totalWin;
		SendMoney();
		Send(SG_GameApp.CMD_MAIN_SPIN_ACK, ack);
	}

	void Send<T>(uint type, T record) where T : Gt2.Serialization.Serializable, new()
	{
		Command cmd = new Command(type);
		cmd.WriteObject(record);
		Reply(cmd);
	}
}
