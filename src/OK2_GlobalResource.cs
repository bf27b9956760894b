using UnityEngine;

/// <summary>
/// Scene-wide holder of the OceanKing2 managers; Instance is set in Awake.
/// </summary>
public class OK2_GlobalResource : MonoBehaviour
{
	private static OK2_GlobalResource m_Instance;

	public OK2_FortMgr FortMgr;
	public OK2_AllFishMgr AllFishMgr;
	public OK2_winShowCtrl WinShowCtrl;
	public OK2_SoundMgr SndMgr;
	public ControlManager PathMgr;
	public OK2_ChgStgMgr ChgStgMgr;
	public OK2_AnnounceCtrl AnnounceCtrl;
	// Dims the game behind a notice
	public GameObject m_bk;
	// Main script ID the local server plays (1..24)
	public int LocalTestScriptID = 1;

	public static OK2_GlobalResource Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}
}
