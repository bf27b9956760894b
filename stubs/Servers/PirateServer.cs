// Stand-in for the Pirate slot's game server (game 3120, "IG_Pirate"), on SlotServer. Invented rules and numbers,
// all here:
// - join: the line bets, the strip each reel shows while it spins, and the first face (the top of each strip).
// - spin: the face (15 cells, row by row) from `deal` or random symbols 1-13 (11 wild, 12 bomb, 13 bonus); each
//   bomb turns wild on the main face, where the 20 lines below pay with SlotServer's paytable; three or more bonus
//   symbols pay BONUS_PAY total bets.
// - settle: the spin's win is paid.
using System.Collections.Generic;
using Gt2.Common;
using Gt2.Serialization;
using P = Pirate_Client.Protocol;

public class PirateServer : SlotServer
{
	// The 20 lines: the row (0 top - 2 bottom) of each reel's cell.
	public static readonly int[,] LINES =
	{
		{ 1, 1, 1, 1, 1 }, { 0, 0, 0, 0, 0 }, { 2, 2, 2, 2, 2 }, { 0, 1, 2, 1, 0 }, { 2, 1, 0, 1, 2 },
		{ 0, 0, 1, 0, 0 }, { 2, 2, 1, 2, 2 }, { 1, 2, 2, 2, 1 }, { 1, 0, 0, 0, 1 }, { 1, 0, 1, 0, 1 },
		{ 1, 2, 1, 2, 1 }, { 0, 1, 0, 1, 0 }, { 2, 1, 2, 1, 2 }, { 1, 1, 0, 1, 1 }, { 1, 1, 2, 1, 1 },
		{ 0, 1, 1, 1, 0 }, { 2, 1, 1, 1, 2 }, { 0, 2, 0, 2, 0 }, { 2, 0, 2, 0, 2 }, { 0, 2, 2, 2, 0 },
	};
	public static readonly sbyte[][] STRIPS =
	{
		new sbyte[] { 1, 5, 9, 2, 13, 6, 3, 11, 7, 4, 10, 8 },
		new sbyte[] { 2, 7, 4, 13, 9, 1, 12, 5, 8, 3, 10, 6 },
		new sbyte[] { 3, 9, 6, 1, 11, 8, 2, 13, 4, 10, 5, 7 },
		new sbyte[] { 4, 1, 8, 5, 12, 2, 9, 6, 13, 3, 7, 10 },
		new sbyte[] { 5, 10, 3, 7, 13, 4, 1, 11, 6, 2, 8, 9 },
	};
	public const int SYMBOL_WILD = 11, SYMBOL_BOMB = 12, SYMBOL_BONUS = 13, BONUS_PAY = 10;
	public const byte CELL_NONE = 255;

	Pirate_SpinAck m_ack = new Pirate_SpinAck();

	public PirateServer()
	{
		m_iWild = SYMBOL_WILD;
		m_aryScatter = new[] { SYMBOL_BONUS };
	}

	public override void OnJoin()
	{
		Pirate_JoinInfo info = new Pirate_JoinInfo();
		info.m_vecLineBet.AddRange(LINE_BET_RANGE);
		foreach (sbyte[] strip in STRIPS)
			info.m_vecReelView.Add(new List<sbyte>(strip));
		for (int cell = 0; cell < 15; cell++)
			info.m_vecFace.Add(STRIPS[cell % 5][cell / 5]);
		Send(P.JOIN_LOBBY_COMPLETE, info);
	}

	public override void OnCommand(Command cmd)
	{
		switch ((P)cmd.type)
		{
			case P.SPIN_REQ: Spin(cmd.ReadObject<Pirate_SpinReq>().m_iLineBet); break;
			case P.SETTLE_REQ:
				m_iMoney += m_ack.m_iTotalWin;
				Reply(new Command((uint)P.SETTLE_ACK));
				SendMoney();
				break;
		}
	}

	void Spin(int lineBet)
	{
		int totalBet = lineBet * LINES.GetLength(0);
		m_iMoney -= totalBet;
		m_ack = new Pirate_SpinAck();
		m_ack.m_vecReelFace.AddRange(NextFace(15, 1, 14));
		foreach (int symbol in m_ack.m_vecReelFace)
			m_ack.m_vecMainFace.Add(symbol == SYMBOL_BOMB ? SYMBOL_WILD : symbol);

		int[] face = m_ack.m_vecMainFace.ToArray();
		for (int l = 0; l < LINES.GetLength(0); l++)
		{
			int[] line = new int[5];
			for (int reel = 0; reel < 5; reel++)
				line[reel] = LINES[l, reel] * 5 + reel;
			int count;
			int win = LineWin(face, line, out count) * lineBet;
			if (win == 0) continue;
			Pirate_WinLine winLine = new Pirate_WinLine { m_iLineIndex = l, m_iLineWinValue = win };
			for (int reel = 0; reel < 5; reel++)
				winLine.m_vecSymbolWin.Add(reel < count ? (byte)line[reel] : CELL_NONE);
			m_ack.m_vecWinLines.Add(winLine);
			m_ack.m_iTotalWin += win;
		}
		if (m_ack.m_vecReelFace.FindAll(s => s == SYMBOL_BONUS).Count >= 3)
			m_ack.m_iTotalWin += BONUS_PAY * totalBet;
		Send(P.SPIN_ACK, m_ack);
		SendMoney();
	}

	void Send<T>(P type, T body) where T : Serializable, new()
	{
		Command cmd = new Command((uint)type);
		cmd.WriteObject(body);
		Reply(cmd);
	}
}
