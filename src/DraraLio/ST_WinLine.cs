using System.Collections.Generic;

namespace DraraLio
{
	/// <summary>
	/// One winning line of a spin: its index in Define.LINE_DEF (left lines 0-8; right lines come 0-8 too and
	/// LinePatternModel adds 9), for each position on the line the cell id in the run or -1, and its win in
	/// line bets.
	/// </summary>
	class ST_WinLine : AutoFieldStrSeriable
	{
		public int m_index;
		public List<int> m_slotIds = new List<int>();
		public int m_odds;
	}
}
