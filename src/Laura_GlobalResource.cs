using UnityEngine;

/// <summary>
/// The scene's registry of Laura's bars and managers, set in the Inspector; Instance is set in Awake, so every
/// script can read it from its Start.
/// </summary>
public class Laura_GlobalResource : MonoBehaviour
{
	private static Laura_GlobalResource m_Instance;

	public IG_TopBar TopBar;
	public IG_SlotBar SlotBar;
	public Laura_SoundMgr SndMgr;
	public Laura_MainGame MainGameMgr;
	public Laura_WheelScrollMgr SpinReelCtrl;
	public Laura_SetSymbolDark SymbolDarkMgr;
	public Laura_HitBoxShow HitBox;
	public Laura_LineNumberShow LineNumberMgr;
	public Laura_WildX2 WildX2Mgr;

	public static Laura_GlobalResource Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}
}
