using UnityEngine;

/// <summary>
/// The scene's parts that Africa_MainGame reaches; set in Awake so every Start can read Instance.
/// </summary>
public class Africa_GlobalResource : MonoBehaviour
{
	private static Africa_GlobalResource m_Instance;

	public WheelMgr m_WheelMgr;
	public Africa_MainSoundmgr m_MainSndMgr;
	public IG_TopBar TopBar;
	public IG_SlotBar SlotBar;
	public iG_ShowInfoHnd InfoHnd;
	public Africa_YouWinHnd YouWinHnd;
	public Africa_ShowResultMgr m_ShowResultMgr;
	public Africa_BonusCtrl m_BonusCtrl;

	public static Africa_GlobalResource Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}
}
