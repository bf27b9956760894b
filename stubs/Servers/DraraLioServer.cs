// Stand-in for DraraLio's game server, game id 1010 (MG_GameApp.GAME_ID), reached through the ClientNetwork
// stand-in. Invented rules and numbers:
// - Join: the money, the line bets SlotServer.LINE_BET_RANGE with the first set, a random face, the JP value.
// - A spin costs 9 line bets, and a tenth of it goes into the JP (which starts at JP_START).
// - A face is 15 cells (row*5 + column) of symbols 0-12, dealt or random.
// - Lines: the 9 lines of Define.LINE_DEF read from the left and the same 9 read from the right pay
//   SlotServer.PAYTABLE for 3, 4 and 5 of a kind (a line of five pays from the left only); there is no wild,
//   and bonus 9 and the pair halves 10, 11 and 12 pay no line.
// - The result, the first that holds: bonus 9 in columns 0, 2 and 4, by the row of column 4's bonus: top
//   JP_MATCH_JP (the whole JP), middle JP_MATCH_BONUS (BONUS_ODDS line bets), bottom JP_MATCH_FEATUTE
//   (FEATUTE_ODDS); five JP symbols 2, 3 or 4 on one line: JP_MATCH_BB, _RB or _WW (a half, a quarter or an
//   eighth of the JP); a pair with man 1 on its right: feature1 11 FEATURE1 (FEATURE1_ODDS), feature2 12
//   FEATURE2 (FEATURE2_ODDS), girl 10 FREE (FREE_SPINS free spins).
// - Free spins cost nothing, are bet at the line bet of the spin that won them, pay lines, and the girl pair
//   wins FREE_SPINS more.
using System;
using System.Collections.Generic;
using DraraLio;
using Gt2.Common;
using UnityEngine;

public class DraraLioServer : SlotServer
{
	public const int GAME_ID = 1010;
	public const int JP_START = 50000;
	public const int BONUS_ODDS = 200, FEATUTE_ODDS = 300, FEATURE1_ODDS = 50, FEATURE2_ODDS = 100;
	public const int FREE_SPINS = 3;

	public int m_iJP = JP_START;
	private int m_iLineBet = LINE_BET_RANGE[0];
	private int m_iFreeLeft;

	public DraraLioServer()
	{
		m_aryScatter = new[] { 9, 10, 11, 12 };
	}

	public override void OnJoin()
	{
		JoinInfo info = new JoinInfo();
		info.m_money = m_iMoney;
		info.m_lineBets.AddRange(LINE_BET_RANGE);
		info.m_lineBet = m_iLineBet;
		for (int i = 0; i < 15; i++) info.m_face.Add(UnityEngine.Random.Range(0, 13));
		info.m_jpValue = m_iJP;
		Send(JoinInfo.CMD, info);
	}

	public override void OnCommand(Command cmd)
	{
		if (cmd.type == spin.CMD_REQ)
		{
			spin.Req req = new spin.Req();
			req.Unserialize(cmd);
			Spin(req.m_lineBet);
		}
		else if (cmd.type == freeSpin.CMD_REQ && m_iFreeLeft > 0)
			FreeSpin();
	}

	private void Spin(int lineBet)
	{
		m_iLineBet = lineBet;
		m_iMoney -= 9 * lineBet;
		m_iJP += Math.Max(1, 9 * lineBet / 10);
		spin.GetWin ack = new spin.GetWin();
		ack.m_resultSymbols.AddRange(NextFace(15, 0, 13));
		int odds = Lines(ack.m_resultSymbols, ack.m_leftLines, ack.m_rightLines);
		List<int> face = ack.m_resultSymbols;
		int jpLine;
		int bonusRow = BonusRow(face);
		if (bonusRow >= 0)
		{
			ack.m_result = new[] { spin.GetWin.eResult.JP_MATCH_JP, spin.GetWin.eResult.JP_MATCH_BONUS, spin.GetWin.eResult.JP_MATCH_FEATUTE }[bonusRow];
			if (bonusRow == 0) ack.m_jpWin = m_iJP;
			else ack.m_win = (bonusRow == 1 ? BONUS_ODDS : FEATUTE_ODDS) * lineBet;
		}
		else if ((jpLine = JPLine(face)) >= 0)
		{
			ack.m_result = spin.GetWin.eResult.JP_MATCH_BB + jpLine;
			ack.m_jpWin = m_iJP >> (jpLine + 1);
		}
		else if (Utility.IsHitPairPattern(11, 1, face) >= 0)
		{
			ack.m_result = spin.GetWin.eResult.FEATURE1;
			ack.m_win = FEATURE1_ODDS * lineBet;
		}
		else if (Utility.IsHitPairPattern(12, 1, face) >= 0)
		{
			ack.m_result = spin.GetWin.eResult.FEATURE2;
			ack.m_win = FEATURE2_ODDS * lineBet;
		}
		else if (Utility.IsHitPairPattern(10, 1, face) >= 0)
		{
			ack.m_result = spin.GetWin.eResult.FREE;
			m_iFreeLeft = ack.m_freeCount = FREE_SPINS;
		}
		m_iJP = Math.Max(JP_START, m_iJP - ack.m_jpWin);
		m_iMoney += odds * lineBet + ack.m_win + ack.m_jpWin;
		ack.m_jpValue = m_iJP;
		ack.m_money = m_iMoney;
		Send(spin.CMD_ACK, ack);
	}

	private void FreeSpin()
	{
		freeSpin.GetWin ack = new freeSpin.GetWin();
		List<int> face = new List<int>(NextFace(15, 0, 13));
		ack.m_resultSymbols = face.ConvertAll(s => (uint)s);
		int odds = Lines(face, ack.m_leftLines, ack.m_rightLines);
		m_iFreeLeft--;
		if (Utility.IsHitPairPattern(10, 1, face) >= 0)
		{
			ack.m_result = freeSpin.GetWin.eResult.FREE;
			m_iFreeLeft += FREE_SPINS;
		}
		m_iMoney += odds * m_iLineBet;
		ack.m_freeCount = m_iFreeLeft;
		ack.m_money = m_iMoney;
		Send(freeSpin.CMD_ACK, ack);
	}

	/// <summary>The face's win lines, left and right; returns their sum in line bets.</summary>
	private int Lines(List<int> face, List<ST_WinLine> left, List<ST_WinLine> right)
	{
		int sum = 0;
		for (int i = 0; i < 18; i++)
		{
			int count;
			int odds = LineWin(face.ToArray(), Define.LINE_DEF[i], out count);
			if (odds == 0 || (i >= 9 && count == 5)) continue;
			ST_WinLine line = new ST_WinLine();
			line.m_index = i % 9;
			for (int p = 0; p < 5; p++) line.m_slotIds.Add(p < count ? Define.LINE_DEF[i][p] : -1);
			line.m_odds = odds;
			(i < 9 ? left : right).Add(line);
			sum += odds;
		}
		return sum;
	}

	/// <summary>The row of column 4's bonus when columns 0, 2 and 4 each hold one; else -1.</summary>
	private static int BonusRow(List<int> face)
	{
		Func<int, bool> has = col => face[col] == 9 || face[col + 5] == 9 || face[col + 10] == 9;
		if (!has(0) || !has(2) || !has(4)) return -1;
		return face[4] == 9 ? 0 : face[9] == 9 ? 1 : 2;
	}

	/// <summary>0, 1 or 2 for a line of JP symbol 2, 3 or 4; else -1.</summary>
	private static int JPLine(List<int> face)
	{
		for (int jp = 0; jp < 3; jp++)
			if (Utility.FindJPLineIndex(face, 2 + jp) >= 0) return jp;
		return -1;
	}

	private void Send(uint type, AutoFieldStrSeriable body)
	{
		Command cmd = new Command(type);
		body.Serialize(cmd);
		Reply(cmd);
	}
}
