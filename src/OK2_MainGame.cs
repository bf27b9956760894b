using UnityEngine;

/// <summary>
/// The OceanKing2 game: wires the sender to the local server and joins it; after the notice is agreed it asks
/// for the game state, seats the players and plays each main script the server sends, with the stage change
/// between scripts.
/// </summary>
public class OK2_MainGame : MonoBehaviour
{
	private static OK2_MainGame m_Instance;
	public static OK2_MainGame Instance
	{
		get { return m_Instance; }
	}

	// Main script 0 is the break between two scripts
	private readonly int DEF_BREAK_SCRIPT_ID = 0;

	private int m_iScriptID = -1;

	void Awake()
	{
		m_Instance = this;
		OK2_GameData.Instance.init();
	}

	void Start()
	{
		OK2_PoolMgr.Instance.init();
		OK2_GlobalResource.Instance.ChgStgMgr.init();
		OK2_GlobalResource.Instance.AnnounceCtrl.show(false);
		OK2_Join_Send.Instance.init();
		if (iG_cmdSender.Instance.isLocalMode)
		{
			OK2_LocalSever.Instance.JoinLocalServer();
		}
		enabled = false;
	}

	public void onJoinLobby()
	{
		OK2_GlobalResource.Instance.AnnounceCtrl.m_onAgree = OK2_Join_Send.Instance.Send_GameInfoReq;
		OK2_GlobalResource.Instance.AnnounceCtrl.show(true);
	}

	public void onGameInfo()
	{
		OK2_GameData GameData = OK2_GameData.Instance;
		OK2_GlobalResource.Instance.FortMgr.init(GameData.m_cPlayerID, GameData.m_vecPlayerInfo);
		onMainScript(GameData.m_vecMainScript[0]);
	}

	/// <summary>
	/// The break covers the stage with the foreground and clears the fish; a new script changes the background,
	/// starts its fish at the script's time (ms) and uncovers the stage; sub scripts join the running one.
	/// </summary>
	public void onMainScript(iG06_MainScriptInfo info)
	{
		OK2_GlobalResource GR = OK2_GlobalResource.Instance;
		if (info.m_iMainScriptID == DEF_BREAK_SCRIPT_ID)
		{
			if (m_iScriptID != DEF_BREAK_SCRIPT_ID)
				GR.ChgStgMgr.fadeInFG(new EventDelegate(GR.AllFishMgr.stop));
			m_iScriptID = DEF_BREAK_SCRIPT_ID;
			return;
		}
		if (info.m_iMainScriptID != m_iScriptID)
		{
			bool bFromBreak = m_iScriptID == DEF_BREAK_SCRIPT_ID;
			m_iScriptID = info.m_iMainScriptID;
			GR.ChgStgMgr.chgBG(info.m_iMainScriptSceneID);
			GR.AllFishMgr.playScript(m_iScriptID, info.m_iMainScriptFrame / 1000f);
			if (bFromBreak)
				GR.ChgStgMgr.fadeOutFg();
		}
		GR.AllFishMgr.addSubScript(info);
	}
}
