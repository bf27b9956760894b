using System.Collections.Generic;

namespace Aladdin
{
	/// <summary>
	/// The game's data as the server sent it; Aladdin_Join_Recv fills it before firing its delegates. Faces are
	/// 15 cells, row by row (cell = row * 5 + reel).
	/// </summary>
	public class Aladdin_GameData
	{
		public static bool					m_bJoinLobbyComplete;

		// join
		public static iG12_ThemeSetting		m_themeSetting			= new iG12_ThemeSetting();
		public static iG12_RecoverData		m_recoverData			= new iG12_RecoverData();

		// spin
		public static List<int>				m_mainReelFace			= new List<int>();
		public static List<int>				m_BeforemainReelFace	= new List<int>();
		public static List<iG12_WinLine>	m_winLines				= new List<iG12_WinLine>();
		public static int					m_totalWin;
		public static sbyte					m_cIsFeature;
		public static int					m_iFeatureWin;
		public static int					m_nextStatus;

		// free game: 1 while it runs; the games left and its win so far
		public static int					m_NowStatus;
		public static int					m_iFreeCount;
		public static int					m_iTotalWin;
	}
}
