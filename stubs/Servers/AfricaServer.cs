// Stand-in for African Wildlife's game server (game 3210, "IG_AfricanWildlife"), on SlotServer. Invented rules
// and numbers, all here:
// - A spin's face (15 cells, row by row) comes from `deal` or random symbols 0-13. Wilds on reels 1-3 grow to
//   the whole column (the main face); the 50 lines of Africa_LineGrid pay on the main face.
// - Three or more bonus symbols on the main face lead into the bonus game. Wilds in all four corners (cells 0, 4,
//   10, 14) lead into the Spin4Rich jackpot, after the bonus when both come together.
// - Bonus game: START_TRIES tries; each pick reveals an item from `deal` or random 0-6: an animal 0-4 pays its
//   odds x the stage's odds x the line bet, the car (5) moves to the next stage (not past 9), item 6 uses a try.
//   The round ends when the tries run out. A start request deals a fresh board (after a car, of the next stage),
//   except the first after a join, which resumes the board as it was; its start-settle ack follows a frame later.
// - Money: the stake is taken at the spin, each win paid at its settle (spin, pick, jackpot); the balance is sent
//   after the spin ack and after each of those settle acks.
// - Jackpot: each spin adds JP_RATE percent of the total bet to each JP; the total bet opens the levels whose
//   gate it reaches; the jackpot's spin wins one open level (from `deal` or random), which starts again at its seed.
using System.Collections.Generic;
using System.Linq;
using Gt2.Common;
using Gt2.Serialization;
using AfricanWildlife;
using P = AfricanWildlife.Africa_Client.Protocol;

public class AfricaServer : SlotServer
{
	public static readonly int[] LINE_BETS = { 1, 2, 3, 5, 10, 20, 30 };
	public const int LINES = 50, RATIO = 1, MIN_GATE = 1000, MAX_GATE = 1000000;
	public const int START_TRIES = 3, MAP_SPOTS = 14;
	public static readonly int[] BONUS_SYMBOL_ODDS = { 20, 15, 10, 8, 5 };
	public static readonly int[] BONUS_LEVEL_ODDS = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
	public static readonly int[] JP_GATES = { 50, 250, 500, 1000 };
	public static readonly int[] JP_SEEDS = { 500, 2000, 10000, 50000 };
	public static readonly int[] JP_RATE = { 4, 3, 2, 1 };
	public static readonly int[][] STRIPS =
	{
		new[] { 0, 7, 1, 13, 2, 8, 3, 9, 4, 12, 5, 10, 6, 11, 0, 13, 1, 7, 2, 8 },
		new[] { 3, 8, 12, 0, 9, 1, 13, 2, 10, 4, 7, 5, 11, 6, 0, 8, 13, 3, 9, 1 },
		new[] { 5, 9, 2, 12, 10, 13, 0, 11, 3, 7, 6, 8, 1, 13, 4, 9, 2, 10, 5, 7 },
		new[] { 1, 10, 4, 11, 13, 6, 12, 0, 7, 2, 8, 3, 9, 5, 13, 10, 6, 11, 1, 7 },
		new[] { 6, 11, 5, 7, 0, 13, 3, 8, 2, 9, 1, 10, 4, 12, 6, 11, 13, 0, 8, 2 },
	};

	// The round in progress; a host may set it before the join, as a round left unfinished.
	public int m_iLineBet = LINE_BETS[0];
	public bool m_bBonus, m_bJpAfterBonus;
	public iG17_BonusInfo m_bonus = new iG17_BonusInfo();
	public int[] m_board = new int[MAP_SPOTS];
	iG17_SettleAck m_settle = new iG17_SettleAck();
	bool m_bResume, m_bAdvance;
	int m_iPrize;
	// the jackpot
	List<int> m_vecJp = new List<int>(JP_SEEDS);
	int m_iJpBet;
	iG17_JpInfo m_jp = new iG17_JpInfo();

	public AfricaServer()
	{
		m_iWild = ConstInGame.Symbol_Wild;
		m_aryScatter = new[] { ConstInGame.Symbol_Bonus };
	}

	public override void OnJoin()
	{
		iG17_JoinInfo info = new iG17_JoinInfo();
		info.m_themeSetting.m_iRatio = RATIO;
		info.m_themeSetting.m_iMinGate = MIN_GATE;
		info.m_themeSetting.m_iMaxGate = MAX_GATE;
		info.m_themeSetting.m_vecLineBetRange.AddRange(LINE_BETS);
		info.m_themeSetting.m_pjpLevel.AddRange(JP_GATES);
		info.m_gameSetting.m_vecBonusSymbolOdds.AddRange(BONUS_SYMBOL_ODDS);
		info.m_gameSetting.m_vecBonusLevelOdds.AddRange(BONUS_LEVEL_ODDS);
		// The first face: the top of each strip.
		foreach (int[] strip in STRIPS)
			info.m_ReelInfo.m_vecMainGameReel.Add(new iG17_Reel { Reel = new List<int>(strip) });
		for (int cell = 0; cell < 15; cell++)
			info.m_vecMainReelFace.Add(STRIPS[cell % 5][cell / 5]);
		if (m_bBonus)
		{
			iG17_RecoverData r = info.m_recoverData;
			r.m_iStatus = (int)Africa_GameData.enGameState.SPIN_FREEGAME;
			r.m_iRemainingBonusTimes = m_bonus.m_iRemainingBonusTimes;
			r.m_iCurLineBet = m_iLineBet;
			r.m_iCurSelectLine = LINES;
			r.m_iBonusWin = m_bonus.m_iAccumulateBonusWin;
			r.m_iCurBonusLevel = m_bonus.m_iCurBonusLevel;
			foreach (int item in m_board)
				r.m_iBonusGameInfo.Add(new iG17_BonusItem { m_iItemIndex = item });
			m_bResume = true;
		}
		info.m_curJPBoardValues.AddRange(m_vecJp);
		Send(P.JOIN_LOBBY_COMPLETE, info);
	}

	public override void OnCommand(Command cmd)
	{
		switch ((P)cmd.type)
		{
			case P.SPIN_REQ:			Spin(cmd.ReadObject<iG17_SpinReq>()); break;
			case P.SPIN_SETTLE_REQ:		Settle(); break;
			case P.BONUS_START_REQ:		BonusStart(); break;
			case P.BONUS_SPIN_REQ:		BonusPick(cmd.ReadObject<iG17_BonusSpinReq>().m_iSlot); break;
			case P.BONUS_SETTLE_REQ:	BonusSettle(); break;
			case P.JP_START_REQ:		m_iJpBet = cmd.ReadObject<iG17_JpInfo>().m_iTotalBet; SendJp(P.JP_START_ACK); break;
			case P.JP_SPIN_REQ:			JpSpin(); break;
			case P.JP_SETTLE_REQ:		JpSettle(); break;
		}
	}

	void Spin(iG17_SpinReq req)
	{
		m_iLineBet = req.m_iLineBet;
		int totalBet = req.m_iLineBet * req.m_iLineNum;
		m_iMoney -= totalBet;
		for (int i = 0; i < m_vecJp.Count; i++)
			m_vecJp[i] += totalBet * JP_RATE[i] / 100;

		iG17_SpinAck ack = new iG17_SpinAck { m_iTotalBet = totalBet };
		ack.m_vecFirstReelFace.AddRange(NextFace(15, 0, 14));
		ack.m_vecMainReelFace.AddRange(ack.m_vecFirstReelFace);
		List<int> face = ack.m_vecMainReelFace;
		for (int reel = 1; reel < 4; reel++)
			if (face[reel] == m_iWild || face[reel + 5] == m_iWild || face[reel + 10] == m_iWild)
				face[reel] = face[reel + 5] = face[reel + 10] = m_iWild;

		m_settle = new iG17_SettleAck();
		int[,] lines = Africa_LineGrid.Instance.lineGridNum;
		for (int l = 0; l < lines.GetLength(0); l++)
		{
			int[] line = new int[5];
			for (int k = 0; k < 5; k++)
				line[k] = lines[l, k];
			int count;
			iG17_WinLine win = new iG17_WinLine { m_iLineIndex = l, m_iLineWinValue = LineWin(face.ToArray(), line, out count) * m_iLineBet };
			for (int k = 0; k < 5; k++)
				win.m_vecSymbolWin.Add((byte)(win.m_iLineWinValue > 0 && k < count ? line[k] : ConstInGame.Win_Symbol_Blank));
			m_settle.m_vecWinLines.Add(win);
			m_settle.m_iTotalWin += win.m_iLineWinValue;
		}
		bool bonus = face.FindAll(s => s == ConstInGame.Symbol_Bonus).Count >= 3;
		bool jp = new[] { 0, 4, 10, 14 }.All(cell => face[cell] == m_iWild);
		m_bJpAfterBonus = bonus && jp;
		m_settle.m_iNextStatus = (int)(bonus ? Africa_GameData.enGameState.LOAD_FREE_GAME
			: jp ? Africa_GameData.enGameState.LOAD_PJP_GAME : Africa_GameData.enGameState.SPIN_NORMAL);
		Send(P.SPIN_ACK, ack);
		SendMoney();
	}

	void Settle()
	{
		m_iMoney += m_settle.m_iTotalWin;
		if (m_settle.m_iNextStatus == (int)Africa_GameData.enGameState.LOAD_FREE_GAME)
		{
			m_bBonus = true;
			m_bonus = new iG17_BonusInfo { m_iRemainingBonusTimes = START_TRIES, m_iNextStatus = (int)Africa_GameData.enGameState.LOAD_FREE_GAME };
		}
		Send(P.SPIN_SETTLE_ACK, m_settle);
		SendMoney();
		SendJp(P.JP_BROADCAST);
	}

	void BonusStart()
	{
		if (!m_bResume)
		{
			if (m_bAdvance)
				m_bonus.m_iCurBonusLevel++;
			m_bAdvance = false;
			for (int i = 0; i < MAP_SPOTS; i++)
				m_board[i] = -1;
		}
		m_bResume = false;
		Send(P.BONUS_START_ACK, m_bonus);
		// The start is settled after it is acknowledged: its ack comes a frame later.
		iG17_BonusInfo settled = m_bonus;
		m_network.Post(() => Send(P.BONUS_START_SETTLE_ACK, settled));
	}

	void BonusPick(int slot)
	{
		if (m_board[slot] >= 0) return;
		int item = Next(0, 7);
		m_board[slot] = m_bonus.m_iBonusItem = item;
		int prize = item < 5 ? BONUS_SYMBOL_ODDS[item] * BONUS_LEVEL_ODDS[m_bonus.m_iCurBonusLevel] * m_iLineBet : 0;
		m_iPrize += prize;
		if (item == 5)
			m_bAdvance = m_bonus.m_iCurBonusLevel < 9;
		else if (item == 6)
			m_bonus.m_iRemainingBonusTimes--;
		m_bonus.m_iAccumulateBonusWin += prize;
		m_bonus.m_iNextStatus = (int)(m_bonus.m_iRemainingBonusTimes > 0 ? Africa_GameData.enGameState.LOAD_FREE_GAME
			: m_bJpAfterBonus ? Africa_GameData.enGameState.LOAD_PJP_GAME : Africa_GameData.enGameState.SPIN_NORMAL);
		Send(P.BONUS_SPIN_ACK, m_bonus);
	}

	void BonusSettle()
	{
		m_iMoney += m_iPrize;
		m_iPrize = 0;
		m_bBonus = m_bonus.m_iRemainingBonusTimes > 0;
		Send(P.BONUS_SETTLE_ACK, m_bonus);
		SendMoney();
	}

	void JpSpin()
	{
		int open = System.Array.FindAll(JP_GATES, gate => m_iJpBet >= gate).Length;
		m_jp.m_iJpLevel = System.Math.Min(Next(0, open), open - 1);
		m_jp.m_iJpWin = m_vecJp[m_jp.m_iJpLevel];
		SendJp(P.JP_SPIN_ACK);
	}

	void JpSettle()
	{
		m_iMoney += m_jp.m_iJpWin;
		m_vecJp[m_jp.m_iJpLevel] = JP_SEEDS[m_jp.m_iJpLevel];
		SendJp(P.JP_SETTLE_ACK);
		SendMoney();
	}

	void SendJp(P type)
	{
		m_jp.m_vecJpValues = new List<int>(m_vecJp);
		Send(type, m_jp);
	}

	void Send<T>(P type, T body) where T : Serializable, new()
	{
		Command cmd = new Command((uint)type);
		cmd.WriteObject(body);
		Reply(cmd);
	}
}
