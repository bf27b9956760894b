using System.Collections.Generic;

namespace DraraLio
{
	/// <summary>
	/// The main game's spin messages: the request (the line bet) and its result.
	/// </summary>
	class spin
	{
		public const uint CMD_REQ = 2;
		public const uint CMD_ACK = 102;

		public class Req : AutoFieldStrSeriable
		{
			public int m_lineBet;
		}

		/// <summary>
		/// The face, its left and right win lines, the special result, the win beyond the lines (feature or
		/// bonus), the JP win, the JP value after the spin, the free spins won and the money after it all.
		/// </summary>
		public class GetWin : AutoFieldStrSeriable
		{
			public static class eResult
			{
				public const int NONE = 0;
				public const int FREE = 1;
				public const int JP_MATCH_JP = 2;
				public const int JP_MATCH_BONUS = 3;
				public const int JP_MATCH_FEATUTE = 4;
				public const int FEATURE1 = 5;
				public const int FEATURE2 = 6;
				public const int JP_MATCH_BB = 7;
				public const int JP_MATCH_RB = 8;
				public const int JP_MATCH_WW = 9;
			}

			public enum eSymbolId
			{
				CHERRY, MAN, JP_TWO_7, JP_RED7_BAR, JP_BLUE7_WHITE7, BELL, BAR, PLUM, ORANGE, BONUS,
				FREE_FREE, FEATURE1_FEATURE1, FEATURE2_FEATURE2
			}

			public int m_result;
			public List<int> m_resultSymbols = new List<int>();
			public List<ST_WinLine> m_leftLines = new List<ST_WinLine>();
			public List<ST_WinLine> m_rightLines = new List<ST_WinLine>();
			public int m_win;
			public int m_jpWin;
			public int m_jpValue;
			public int m_freeCount;
			public int m_money;
		}
	}
}
