/*
 * Gives every script in the scene one shared place to reach the slot game's bars, reel controller,
 * sound, result, win and feature components, which are wired in the Inspector, through the static
 * Instance. Awake stores the instance, so readers must wait until Start or later, and logs an
 * error for an unset result or win display. Start then disables the component, so Update no longer
 * runs.
 */
using UnityEngine;

public class Aladdin_GlobalResource : MonoBehaviour 
{
	private static Aladdin_GlobalResource m_Instance;

	public IG_TopBar TopBar;
	public IG_SlotBar SlotBar;
	public Aladdin_ShowResultMgr ShowResultMgr;
	public Aladdin_WheelSrcollMgr SpinReelCtrl;
	public Aladdin_YouWinHnd YouWinHnd;
	public Laura_SoundMgr SoundMgr;
	public Aladdin_MainGame MainGameMgr;
	public Aladdin_FreeGame FreeGameMgr;
	public Aladdin_FGAnimation FGAnimationMgr;
	public Aladdin_FGEffect FGEffect;
	public Aladdin_FreeAgainAni FreeGameAgainMgr;
	public Aladdin_Feature FeatureMgr;
	public Aladdin_FeatureWild FeatureWildMgr;
	public Aladdin_NumMark NumMarkMgr;
	public Aladdin_ChangeStage ChangeStageMgr;
	public Aladdin_SymbolAnimation SymbolAnimationMgr;
	
	public static Aladdin_GlobalResource Instance
	{
		get { return m_Instance; }
	}
	
	void Awake()
	{
		m_Instance = this;
		if(ShowResultMgr == null)
			Debug.LogError("請先把控制報獎顯示的Aladdin_ShowResultMgr拉進來");
			
		if(YouWinHnd == null)
			Debug.LogError("請先把控制YouWin顯示的Aladdin_YouWinHnd拉進來");
	}
	
	// Use this for initialization
	void Start () 
	{
		enabled = false;
		clear();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void clear()
	{
	}
}
