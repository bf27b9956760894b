/// <summary>
/// The game's data as the server sent it; Laura_Client fills it before calling the main game. Faces are 15 cells,
/// row by row (cell = row * 5 + reel).
/// </summary>
public class Laura_GameData
{
	public static bool				m_bJoinLobbyComplete;

	// join
	public static int[]				m_aryLineBetRange;
	public static sbyte[][]			m_aryStrip;
	public static sbyte[]			m_mainReelFace;

	// spin
	public static Laura_MWinInfo	m_sMWinInfo		= new Laura_MWinInfo();
	public static int				m_iTotalWin;
	public static int				m_winJPValue;
	public static int				m_iFreeCount;
}
