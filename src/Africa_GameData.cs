using System.Collections.Generic;

/// <summary>
/// The game's data as the server sent it; Africa_Join_Recv fills it before firing its delegates.
/// </summary>
public class Africa_GameData
{
	// LOAD_FREE_GAME is 2: Africa_BonusCtrl reads 2 as "bonus goes on"
	public enum enGameState
	{
		SPIN_NORMAL,
		SPIN_FREEGAME,
		LOAD_FREE_GAME,
		LOAD_PJP_GAME,
	}

	public static bool					m_bJoinLobbyComplete;

	// join
	public static iG17_ThemeSetting		m_themeSetting		= new iG17_ThemeSetting();
	public static iG17_GameSetting		m_gameSetting		= new iG17_GameSetting();
	public static iG17_ReelInfo			m_ReelInfo			= new iG17_ReelInfo();
	public static iG17_RecoverData		m_recoverData		= new iG17_RecoverData();
	public static List<int>				m_curJPBoardValues	= new List<int>();

	// spin
	public static List<int>				m_vecFirstReelFace	= new List<int>();
	public static List<int>				m_vecMainReelFace	= new List<int>();
	public static int					m_iTotalBet;
	public static int					m_iTotalWin;
	public static List<iG17_WinLine>	m_vecWinLines		= new List<iG17_WinLine>();
	public static int					m_iNextStatus;

	// bonus
	public static int					m_iCurBonusLevel;
	public static int					m_iRemainingBonusTimes;
	public static int					m_iBonusItem;
	public static int					m_iAccumulateBonusWin;
}
