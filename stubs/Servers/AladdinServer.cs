// Stand-in for Aladdin's game server (game 3207, "IG_Aladdin"), on SlotServer. Invented rules and numbers, all here:
// - Symbols: 0 wild, 1-8 pay symbols, 9 the lamp (scatter), 10 the genie. A spin's face before the wilds (15 cells,
//   row by row) comes from `deal` or random symbols 0-10; every genie on it turns wild on the final face.
// - The 20 lines of LINES (the row on each reel) pay on the final face: SlotServer's paytable x the line bet (the
//   total bet / 20).
// - Three or more lamps anywhere lead into FREE_GAMES free games; in free games they add FREE_GAMES more. Free games
//   spin at the triggering total bet and take nothing.
// - In the main game, when no free games follow, a genie on each of reels 2, 3 and 4 sets the feature flag; the
//   feature pays FEATURE_PAY total bets.
// - A spin takes its bet at once; its win is paid at settle (or at the next join or spin if no settle came).
// For the example, the server can hold an unfinished free game as an earlier session left it.
using System.Collections.Generic;
using Gt2.Common;
using Gt2.Serialization;
using P = Aladdin.Aladdin_Client.Protocol;

public class AladdinServer : SlotServer
{
	public const int LINE_NUM = 20, RATIO = 1, MIN_GATE = 100, MAX_GATE = 200000;
	public const int WILD = 0, LAMP = 9, GENIE = 10, SYMBOL_NUM = 11;
	public const int FREE_GAMES = 5, FEATURE_PAY = 5;
	// The row (0 top, 1 middle, 2 bottom) of each line on reels 1-5.
	public static readonly int[][] LINES =
	{
		new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 1, 2, 1, 0 },
		new[] { 2, 1, 0, 1, 2 }, new[] { 0, 0, 1, 0, 0 }, new[] { 2, 2, 1, 2, 2 }, new[] { 1, 2, 2, 2, 1 },
		new[] { 1, 0, 0, 0, 1 }, new[] { 1, 0, 1, 0, 1 }, new[] { 1, 2, 1, 2, 1 }, new[] { 0, 1, 0, 1, 0 },
		new[] { 2, 1, 2, 1, 2 }, new[] { 1, 1, 0, 1, 1 }, new[] { 1, 1, 2, 1, 1 }, new[] { 0, 1, 1, 1, 0 },
		new[] { 2, 1, 1, 1, 2 }, new[] { 0, 2, 0, 2, 0 }, new[] { 2, 0, 2, 0, 2 }, new[] { 0, 2, 2, 2, 0 },
	};

	int m_iTotalBet = LINE_BET_RANGE[0] * LINE_NUM;
	int m_iPending;
	List<int> m_face = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 1, 2, 3, 4, 5, 6, 7 };
	// the free game: games left, its win so far, its last face and the main face it started from
	int m_iFreeCount, m_iFreeTotalWin;
	List<int> m_freeFace, m_triggerFace;

	public AladdinServer()
	{
		m_iWild = WILD;
		m_aryScatter = new[] { LAMP };
	}

	public override void OnJoin()
	{
		Settle();
		iG12_JoinInfo info = new iG12_JoinInfo();
		info.m_themeSetting.m_iRatio = RATIO;
		info.m_themeSetting.m_vecLineBetRange.AddRange(LINE_BET_RANGE);
		info.m_themeSetting.m_minGate = MIN_GATE;
		info.m_themeSetting.m_maxGate = MAX_GATE;
		info.m_mainReelFace.AddRange(m_face);
		if (m_iFreeCount > 0)
		{
			iG12_RecoverData r = info.m_recoverData;
			r.m_NextStatus = 1;
			r.m_specialReelFace.AddRange(m_freeFace);
			r.m_NowBet = m_iTotalBet;
			r.m_NowTotalWin = m_iFreeTotalWin;
			r.m_mainReelFace.AddRange(m_triggerFace);
			r.m_curLineBet = m_iTotalBet / LINE_NUM;
			r.m_iFreeCount = m_iFreeCount;
		}
		Send(P.JOIN_LOBBY_COMPLETE, info);
	}

	public override void OnCommand(Command cmd)
	{
		switch ((P)cmd.type)
		{
			case P.SPIN_REQ: Spin(cmd.ReadObject<iG12_SpinReq>()); break;
			case P.SETTLE_REQ:
				Settle();
				Reply(new Command((uint)P.SETTLE_ACK));
				break;
		}
	}

	void Spin(iG12_SpinReq req)
	{
		Settle();
		bool free = m_iFreeCount > 0;
		if (free)
		{
			m_iFreeCount--;
		}
		else
		{
			m_iTotalBet = req.m_iTotalBet;
			m_iMoney -= m_iTotalBet;
			SendMoney();
		}

		iG12_SpinAck ack = new iG12_SpinAck();
		ack.m_BeforemainReelFace.AddRange(NextFace(15, 0, SYMBOL_NUM));
		foreach (int symbol in ack.m_BeforemainReelFace)
			ack.m_mainReelFace.Add(symbol == GENIE ? WILD : symbol);
		int[] face = ack.m_mainReelFace.ToArray();
		for (int k = 0; k < LINES.Length; k++)
		{
			int[] cells = new int[5];
			for (int reel = 0; reel < 5; reel++)
				cells[reel] = LINES[k][reel] * 5 + reel;
			int count;
			int pay = LineWin(face, cells, out count);
			if (pay == 0) continue;
			iG12_WinLine line = new iG12_WinLine { m_iLineIndex = k, m_lineWin = pay * m_iTotalBet / LINE_NUM };
			for (int i = 0; i < 15; i++)
				line.m_isSymbolWin.Add((byte)(System.Array.IndexOf(cells, i, 0, count) >= 0 ? 1 : 0));
			ack.m_winLines.Add(line);
			ack.m_totalWin += line.m_lineWin;
		}

		int lamps = ack.m_mainReelFace.FindAll(s => s == LAMP).Count;
		if (lamps >= 3)
		{
			if (!free)
			{
				m_triggerFace = ack.m_mainReelFace;
				m_iFreeTotalWin = 0;
			}
			m_iFreeCount += FREE_GAMES;
		}
		else if (!free && HasGenie(ack.m_BeforemainReelFace, 1) && HasGenie(ack.m_BeforemainReelFace, 2) && HasGenie(ack.m_BeforemainReelFace, 3))
		{
			ack.m_cIsFeature = 1;
			ack.m_iFeatureWin = FEATURE_PAY * m_iTotalBet;
			ack.m_totalWin += ack.m_iFeatureWin;
		}

		if (free)
		{
			m_iFreeTotalWin += ack.m_totalWin;
			m_freeFace = ack.m_mainReelFace;
		}
		else
		{
			m_face = ack.m_mainReelFace;
			m_freeFace = m_face;
		}
		ack.m_nextStatus = m_iFreeCount > 0 ? 1 : 0;
		ack.m_iFreeCount = m_iFreeCount;
		ack.m_iFreeTotalWin = m_iFreeTotalWin;
		m_iPending = ack.m_totalWin;
		Send(P.SPIN_ACK, ack);
	}

	static bool HasGenie(List<int> face, int reel)
	{
		return face[reel] == GENIE || face[5 + reel] == GENIE || face[10 + reel] == GENIE;
	}

	// Pays the last spin's win, once.
	void Settle()
	{
		if (m_iPending == 0) return;
		m_iMoney += m_iPending;
		m_iPending = 0;
		SendMoney();
	}

	/// <summary>A free game left unfinished by an earlier session; it resumes at the next join.</summary>
	public void Unfinished(int freeCount, int lineBet, int winSoFar)
	{
		m_iFreeCount = freeCount;
		m_iTotalBet = lineBet * LINE_NUM;
		m_iFreeTotalWin = winSoFar;
		m_triggerFace = m_freeFace = m_face;
	}

	void Send<T>(P type, T body) where T : Serializable, new()
	{
		Command cmd = new Command((uint)type);
		cmd.WriteObject(body);
		Reply(cmd);
	}
}
