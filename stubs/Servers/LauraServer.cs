// Stand-in for Laura's game server (game 3215, "IG_Laura"; the id is invented), on SlotServer. Invented rules and
// numbers, all here:
// - Symbols 0-18: 0 the bomb, 1 wild, 2-12 pay symbols, 13 the free symbol (scatter), 14-18 jackpot symbols. A
//   spin's face before the bombs (15 cells, row by row) comes from `deal` or random symbols 0-18; the dinosaur bombs
//   every 0 on it into a wild on the final face.
// - The 15 lines of LINES (Laura_SetSymbolDark's table of cells) pay on the final face: SlotServer's paytable x the
//   line bet (the total bet / 15), doubled when a bombed wild is in the line's winning run.
// - A winning line of a jackpot symbol wins the jackpot, JACKPOT total bets, once a spin.
// - Free symbols on 3, 4 or 5 reels pay SCATTER_ODDS total bets and give FREE_GAMES free games (more during free
//   games); free games spin at the total bet that started them and take nothing.
// - A spin takes its bet at once; its win is paid at settle (or at the next join or spin if no settle came).
// - The join sends the line bets, the reels' strips (STRIP_STEP apart on the 19 symbols) and the last final face.
using System.Collections.Generic;
using Gt2.Common;
using Gt2.Serialization;
using P = Laura_Client.Protocol;

public class LauraServer : SlotServer
{
	public const int LINE_NUM = 15, BOMB = 0, WILD = 1, FREE = 13, JACKPOT_SYMBOL = 14, SYMBOL_NUM = 19;
	public const int FREE_GAMES = 5, JACKPOT = 50, STRIP_STEP = 4;
	public static readonly int[] SCATTER_ODDS = { 0, 0, 0, 2, 10, 50 };
	// The cells of each line, reel by reel.
	public static readonly int[][] LINES =
	{
		new[] { 5, 6, 7, 8, 9 }, new[] { 0, 1, 2, 3, 4 }, new[] { 10, 11, 12, 13, 14 }, new[] { 0, 6, 12, 8, 4 },
		new[] { 10, 6, 2, 8, 14 }, new[] { 5, 1, 2, 3, 9 }, new[] { 5, 11, 12, 13, 9 }, new[] { 0, 1, 7, 13, 14 },
		new[] { 10, 11, 7, 3, 4 }, new[] { 5, 11, 7, 3, 9 }, new[] { 5, 1, 7, 13, 9 }, new[] { 0, 6, 7, 8, 4 },
		new[] { 10, 6, 7, 8, 14 }, new[] { 0, 6, 2, 8, 4 }, new[] { 10, 6, 12, 8, 14 },
	};

	int m_iTotalBet = LINE_BET_RANGE[0] * LINE_NUM;
	int m_iPending, m_iFreeCount;
	List<sbyte> m_face = new List<sbyte> { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 2, 3, 4, 5 };

	public LauraServer()
	{
		m_iWild = WILD;
		m_aryScatter = new[] { FREE };
	}

	public override void OnJoin()
	{
		Settle();
		Laura_JoinInfo info = new Laura_JoinInfo();
		info.m_vecLineBetRange.AddRange(LINE_BET_RANGE);
		for (int reel = 0; reel < 5; reel++)
		{
			List<sbyte> strip = new List<sbyte>();
			for (int k = 0; k < SYMBOL_NUM; k++)
				strip.Add((sbyte)((reel * STRIP_STEP + k) % SYMBOL_NUM));
			info.m_vecStrip.Add(strip);
		}
		info.m_vecReelFace.AddRange(m_face);
		Send(P.JOIN_LOBBY_COMPLETE, info);
	}

	public override void OnCommand(Command cmd)
	{
		switch ((P)cmd.type)
		{
			case P.SPIN_REQ: Spin(cmd.ReadObject<Laura_SpinReq>()); break;
			case P.SETTLE_REQ:
				Settle();
				Reply(new Command((uint)P.SETTLE_ACK));
				break;
		}
	}

	void Spin(Laura_SpinReq req)
	{
		Settle();
		if (m_iFreeCount > 0)
		{
			m_iFreeCount--;
		}
		else
		{
			m_iTotalBet = req.m_iTotalBet;
			m_iMoney -= m_iTotalBet;
			SendMoney();
		}

		Laura_SpinAck ack = new Laura_SpinAck();
		Laura_MWinInfo win = ack.m_sMWinInfo;
		int[] face = NextFace(15, 0, SYMBOL_NUM);
		int[] final = new int[15];
		for (int i = 0; i < 15; i++)
		{
			final[i] = face[i] == BOMB ? WILD : face[i];
			win.m_iSymPreWild.Add(face[i]);
			win.m_iSymFinalWild.Add(final[i]);
			win.m_cFreeScattorIs.Add((sbyte)(face[i] == FREE ? 1 : 0));
			win.m_cSymWinIs.Add(0);
		}

		foreach (int[] cells in LINES)
		{
			Laura_LineInfo line = new Laura_LineInfo();
			int count;
			int pay = LineWin(final, cells, out count);
			if (pay == 0) count = 0;
			int symbol = WILD, times = 1;
			for (int j = 0; j < 5; j++)
			{
				line.m_cLSymWinIs.Add((sbyte)(j < count ? 1 : 0));
				if (j >= count) continue;
				win.m_cSymWinIs[cells[j]] = 1;
				if (face[cells[j]] == BOMB) times = 2;
				if (symbol == WILD) symbol = final[cells[j]];
			}
			line.m_iLWinIs = pay * times * m_iTotalBet / LINE_NUM;
			if (pay > 0 && symbol >= JACKPOT_SYMBOL) ack.m_winJPValue = JACKPOT * m_iTotalBet;
			ack.m_iTotalWin += line.m_iLWinIs;
			win.m_sLineInfo.Add(line);
		}

		int reels = 0;
		for (int reel = 0; reel < 5; reel++)
			if (face[reel] == FREE || face[5 + reel] == FREE || face[10 + reel] == FREE) reels++;
		win.m_iFreeScattorOdds = SCATTER_ODDS[reels];
		if (win.m_iFreeScattorOdds > 0)
		{
			for (int i = 0; i < 15; i++)
				if (face[i] == FREE) win.m_cSymWinIs[i] = 1;
			ack.m_iTotalWin += win.m_iFreeScattorOdds * m_iTotalBet;
			m_iFreeCount += FREE_GAMES;
		}

		ack.m_iTotalWin += ack.m_winJPValue;
		ack.m_iFreeCount = m_iFreeCount;
		m_face = new List<sbyte>(System.Array.ConvertAll(final, s => (sbyte)s));
		m_iPending = ack.m_iTotalWin;
		Send(P.SPIN_ACK, ack);
	}

	// Pays the last spin's win, once.
	void Settle()
	{
		if (m_iPending == 0) return;
		m_iMoney += m_iPending;
		m_iPending = 0;
		SendMoney();
	}

	void Send<T>(P type, T body) where T : Serializable, new()
	{
		Command cmd = new Command((uint)type);
		cmd.WriteObject(body);
		Reply(cmd);
	}
}
