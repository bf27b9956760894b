using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The OceanKing2 client's data: the room and players, the theme settings, the main script, and the fish of
/// this frame (status by ControlManager, handle by serial ID).
/// </summary>
public class OK2_GameData
{
	private static OK2_GameData m_Instance = new OK2_GameData();
	public static OK2_GameData Instance
	{
		get { return m_Instance; }
	}

	private readonly int DEF_FISH_MAX = 3000;
	// Half the play field, as ControlManager's screen box
	private readonly int DEF_HALF_W = 568;
	private readonly int DEF_HALF_H = 320;

	public int m_iRoomID;
	public sbyte m_cPlayerID;
	public List<iG06_PlayerInfo> m_vecPlayerInfo;
	public iG06_ThemeSettings m_sThemeSetting;
	public List<iG06_MainScriptInfo> m_vecMainScript;
	public sbyte m_cSetLastFishID;
	public OK2_fishHnd[] m_arrFishHnd;
	public ControlManager.sFishStatus[] m_arrFishInfo;

	public void init()
	{
		m_vecPlayerInfo = new List<iG06_PlayerInfo>();
		m_vecMainScript = new List<iG06_MainScriptInfo>();
		m_cSetLastFishID = -1;
		m_arrFishHnd = new OK2_fishHnd[DEF_FISH_MAX];
		m_arrFishInfo = new ControlManager.sFishStatus[1];
		m_arrFishInfo[0].SerialID = -1;
	}

	/// <summary>
	/// Whether pos lies in the play field grown by margin (shrunk when negative).
	/// </summary>
	public bool isInScene(Vector3 pos, int margin)
	{
		return Mathf.Abs(pos.x) <= DEF_HALF_W + margin && Mathf.Abs(pos.y) <= DEF_HALF_H + margin;
	}
}
