using System.Collections.Generic;

namespace DraraLio
{
	/// <summary>
	/// The free game's spin messages: the request (no data) and its result.
	/// </summary>
	class freeSpin
	{
		public const uint CMD_REQ = 3;
		public const uint CMD_ACK = 103;

		/// <summary>
		/// The face, its win lines, FREE when it won more free spins, the free spins left and the money after it.
		/// </summary>
		public class GetWin : AutoFieldStrSeriable
		{
			public static class eResult
			{
				public const int NONE = 0;
				public const int FREE = 1;
			}

			public int m_result;
			public List<uint> m_resultSymbols = new List<uint>();
			public List<ST_WinLine> m_leftLines = new List<ST_WinLine>();
			public List<ST_WinLine> m_rightLines = new List<ST_WinLine>();
			public int m_freeCount;
			public int m_money;
		}
	}
}
