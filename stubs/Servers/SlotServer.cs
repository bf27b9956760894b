// Stand-in for a slot theme's game server: the base of each theme's server stand-in. It keeps the user's money
// across spins, takes each face or pick from the example's `deal` command or else from UnityEngine.Random, counts
// line wins with one small paytable, and answers the client on a later frame (through ClientNetwork).
using System.Collections.Generic;
using Gt2.Common;
using UnityEngine;

public abstract class SlotServer
{
	// Invented numbers.
	public const int START_MONEY = 100000;
	public static readonly int[] LINE_BET_RANGE = { 1, 2, 5, 10, 20, 50 };
	// Line bets paid for 3, 4 and 5 of a kind from the left.
	public static readonly int[] PAYTABLE = { 0, 0, 0, 5, 20, 100 };

	public int m_iMoney = START_MONEY;
	internal ClientNetwork m_network;
	private readonly Queue<int> m_deal = new Queue<int>();

	// The theme's wild, and the bonus/scatter symbols that the wild does not stand for and that pay no line.
	protected int m_iWild = -1;
	protected int[] m_aryScatter = new int[0];

	/// <summary>The client joined: send the theme's join data.</summary>
	public abstract void OnJoin();

	/// <summary>A command from the client.</summary>
	public abstract void OnCommand(Command cmd);

	/// <summary>The example's `deal`: the next values taken for faces and picks.</summary>
	public void Deal(IEnumerable<int> values)
	{
		foreach (int v in values) m_deal.Enqueue(v);
	}

	/// <summary>The next dealt value, else a random one in [min, max).</summary>
	protected int Next(int min, int max)
	{
		return m_deal.Count > 0 ? m_deal.Dequeue() : Random.Range(min, max);
	}

	protected int[] NextFace(int cells, int minSymbol, int maxSymbol)
	{
		int[] face = new int[cells];
		for (int i = 0; i < cells; i++) face[i] = Next(minSymbol, maxSymbol);
		return face;
	}

	/// <summary>
	/// The win of one line in line bets: the run of one symbol from the left, the wild standing for any symbol
	/// but the scatters (a line of wilds only pays as wilds). line holds the face index of each reel's cell.
	/// </summary>
	public int LineWin(int[] face, int[] line, out int count)
	{
		int symbol = m_iWild;
		foreach (int cell in line)
			if (face[cell] != m_iWild) { symbol = face[cell]; break; }
		count = 0;
		if (System.Array.IndexOf(m_aryScatter, symbol) >= 0) return 0;
		while (count < line.Length && (face[line[count]] == symbol || face[line[count]] == m_iWild)) count++;
		return count < PAYTABLE.Length ? PAYTABLE[count] : PAYTABLE[PAYTABLE.Length - 1];
	}

	/// <summary>Sends a command to the client; it arrives on a later frame.</summary>
	protected void Reply(Command cmd)
	{
		GameClient client = m_network.Client;
		m_network.Post(() => { cmd.ResetContentPosition(); client.OnCommand(cmd); });
	}

	/// <summary>Tells the client the user's money, after the replies sent before it.</summary>
	protected void SendMoney()
	{
		int money = m_iMoney;
		GameClient client = m_network.Client;
		m_network.Post(() => client.OnMoneyChange(money));
	}
}
