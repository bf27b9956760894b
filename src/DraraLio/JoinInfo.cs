using System.Collections.Generic;

namespace DraraLio
{
	/// <summary>
	/// What the server sends when the player joins: the money, the line bets offered and the one set, the
	/// face to show and the JP value.
	/// </summary>
	class JoinInfo : AutoFieldStrSeriable
	{
		public const uint CMD = 101;

		public int m_money;
		public List<int> m_lineBets = new List<int>();
		public int m_lineBet;
		public List<int> m_face = new List<int>();
		public int m_jpValue;
	}
}
