/*
 * Holds a static Instance, set in Awake, through which other components reach the sound manager,
 * top and slot bars and symbol atlases; it logs errors for unassigned bars.
 */
using UnityEngine;

public class AmazonStar_GlobalResource : MonoBehaviour 
{
	private static AmazonStar_GlobalResource m_Instance;
	public static AmazonStar_GlobalResource Instance { get{ return m_Instance; } }

	public AmazonStar_SoundMgr SoundManager;
	public IG_TopBar TopBar;
	public IG_SlotBar SlotBar;

	public UIAtlas[] m_atlasOfSymbol;
	public UIAtlas[] m_atlasOfBounsGame;

	void Awake() 
	{
		// Whichever instance wakes last overwrites Instance, and nothing here clears it.
		m_Instance = this;

		if (TopBar == null)
		{
			Debug.LogError("請將 IG_TopBar 拖進來");
		}

		if (SlotBar == null)
		{
			Debug.LogError("請將 IG_SlotBar 拖進來");
		}
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
