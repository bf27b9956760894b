/*
 * Keeps a row of target buttons, one per fish type. The ID list starts with three fixed entries
 * (lightning, wind and a negative crab sentinel). updTagtList appends the main group fish kinds
 * from PathMgr in descending order, skipping 24 to 26, up to ten IDs in all. _showTagtList reuses
 * pooled buttons to match the ID count and sets odds text and sprite names. Update then switches
 * each button between normal and disabled sprites by whether a matching fish is in view. A click
 * stores the button's ID in GameData.m_cSetLastFishID and passes it to m_cbIconBtn.
 */
using UnityEngine;
using System.Collections.Generic;

public class OK2_TargetedListCtrl : MonoBehaviour 
{
	#region Delegate

	public delegate void cbFunc( int typeID );

	#endregion // Delegate

	#region Public

	public GameObject m_goAllCntr;
	public UIGrid m_gridTagtCntr;
	public GameObject m_goTagtBtnPrefab;

	public cbFunc m_cbIconBtn;

	#endregion // Public

	#region Private

	private OK2_GameData GameData;

	private List<OK2_TargetedBtnHnd> m_vecBtnPool;
	private List<OK2_TargetedBtnHnd> m_vecTagtBtn;
	/// <summary>
	/// Button IDs in display order; the first three are added in Awake and kept by updTagtList.
	/// </summary>
	private List<int> m_vecTagtID;

	private readonly string DEF_BTN_NAME_NOR = "FishBtn_nor_";
	private readonly string DEF_BTN_NAME_PRASS = "FishBtn_prass_";
	private readonly string DEF_BTN_NAME_DISABLE = "FishBtn_disable_";

	public readonly int DEF_ID_LIGHTNING = 27; // 閃電
	public readonly int DEF_ID_WIND = 28;
	/// <summary>
	/// Sentinel for the crab button, which _updBtnShow resolves each frame to 24, 25 or 26.
	/// </summary>
	private readonly int DEF_ID_CRAB = -131415;

	#endregion // Private	

	#region Unity API

	void Awake() 
	{
		if( m_goAllCntr == null )
		{
			Debug.LogError( "m_goAllCntr" );			
		}
		if( m_gridTagtCntr == null )
		{
			Debug.LogError( "m_gridTagtCntr" );			
		}
		if( m_goTagtBtnPrefab == null )
		{
			Debug.LogError( "m_goTagtBtnPrefab" );			
		}

		m_goAllCntr.SetActive( false );
		
		m_vecBtnPool = new List<OK2_TargetedBtnHnd>();
		m_vecTagtBtn = new List<OK2_TargetedBtnHnd>();
		m_vecTagtID = new List<int>();

		m_vecTagtID.Add( DEF_ID_LIGHTNING );
		m_vecTagtID.Add( DEF_ID_WIND );
		m_vecTagtID.Add( DEF_ID_CRAB );
	}

	// Use this for initialization
	void Start () 
	{
		GameData = OK2_GameData.Instance;
	}
	
	// Update is called once per frame
	void Update () 
	{
		_updBtnShow();
	}

	#endregion // Unity API

	#region Public Method

	public void init()
	{

	}

	public void clear()
	{
		
	}

	public void updTagtList()
	{
		List<int >vecMainType = OK2_GlobalResource.Instance.PathMgr.GetMainGroupFishKind();
		vecMainType.Sort( delegate( int x, int y) 
		{
			return -x.CompareTo( y ); 
		});

		// Drops the IDs added by the previous call, keeping the three fixed entries.
		while( m_vecTagtID.Count > 3 )
		{
			m_vecTagtID.RemoveAt( 3 );
		}

		for( int i = 0, j = vecMainType.Count ; i < j ; i++ )
		{
			int type = vecMainType[i];
			if( type != 24 && type != 25 && type != 26 ) // 材料
			{
				m_vecTagtID.Add( type );
			}
			
			// The cap counts the fixed entries, so at most seven fish types are added. Example:
			// sorted types [30, 25, 20, ...] skip 25 and fill slots four onward until the count
			// reaches ten.
			if( m_vecTagtID.Count >= 10 )
			{
				break;
			}
		}
		Debug.LogWarning( iG_ArrayToString.toString( m_vecTagtID ) );

		_showTagtList();
	}

	#endregion // Public Method

	#region Private Method

	private void _showTagtList()
	{
		// Surplus buttons are pooled from the front; with 8 buttons and 5 IDs the first 3 go back.
		// The remaining buttons are then rebound to IDs in order, and new ones are drawn from the
		// pool if short.
		for( int i = 0, j = m_vecTagtBtn.Count - m_vecTagtID.Count ; i < j ; i++ )
		{
			_rmBtnToPool( m_vecTagtBtn[0] );
			m_vecTagtBtn.RemoveAt( 0 );
		}
		for( int i = 0, j = m_vecTagtID.Count ; i < j ; i++ )
		{
			if( i >= m_vecTagtBtn.Count )
			{
				m_vecTagtBtn.Add( _getBtnFromPool() );				
			}
			OK2_TargetedBtnHnd btnHnd = m_vecTagtBtn[i];
			int typeID = m_vecTagtID[i];
			// The crab sentinel starts with sprite suffix 24 until _updBtnShow sees which crab is
			// present.
			string nameSuff = typeID == DEF_ID_CRAB? 
				24 + string.Empty: //有赤蟹
				typeID + string.Empty;

			int minOdds = 0;
			int maxOdds = 0;

			// The three fixed IDs skip the odds lookup, so their odds text ends up empty.
			if( typeID != DEF_ID_LIGHTNING && 
				typeID != DEF_ID_WIND && 
				typeID != DEF_ID_CRAB )
			{
				// A max bet of 0 selects the small odds tables, otherwise the big ones; typeID
				// indexes them directly.
				if( GameData.m_sThemeSetting.m_iMaxBet == 0 )
				{
					minOdds = GameData.m_sThemeSetting.m_vecFishOddsTableSmallMin[ typeID ];
					maxOdds = GameData.m_sThemeSetting.m_vecFishOddsTableSmallMax[ typeID ];
				}
				else
				{
					minOdds = GameData.m_sThemeSetting.m_vecFishOddsTableBigMin[ typeID ];
					maxOdds = GameData.m_sThemeSetting.m_vecFishOddsTableBigMax[ typeID ];
				}
			}

			// Example: min 20 and max 20 shows "20", min 20 and max 50 shows "20~50", and a zero
			// on either side shows nothing.
			if( minOdds == 0 || maxOdds == 0 )
			{
				btnHnd.m_txtOdds.text = string.Empty; 
			}
			else if( minOdds == maxOdds )
			{
				btnHnd.m_txtOdds.text = minOdds + string.Empty;
			}
			else
			{
				btnHnd.m_txtOdds.text = minOdds + "~" + maxOdds;
			}
			
			btnHnd.m_szNameSuffix = nameSuff;
			
			btnHnd.m_btn.normalSprite = DEF_BTN_NAME_NOR + nameSuff;
			btnHnd.m_btn.hoverSprite = DEF_BTN_NAME_NOR + nameSuff;
			btnHnd.m_btn.pressedSprite = DEF_BTN_NAME_PRASS + nameSuff;
			btnHnd.m_btn.disabledSprite = DEF_BTN_NAME_DISABLE + nameSuff;

			btnHnd.m_iBtnID = typeID;
			btnHnd.m_cbOnBtnClick = _onBtnClick;
		}

		_updSort();
	}

	private void _updBtnShow()
	{
		for( int i = 0, j = m_vecTagtID.Count ; i < j ; i++ )
		{
			if( i < m_vecTagtBtn.Count )
			{
				OK2_TargetedBtnHnd btnHnd = m_vecTagtBtn[i];

				int typeID = m_vecTagtID[i];

				string sprName = string.Empty;
				if( typeID == DEF_ID_CRAB )
				{
					bool bHasCrab = true;
					string crabID = string.Empty;
					// Crab types are tried in the order 24, 25, 26. The first one present sets the
					// suffix, the pressed and disabled sprites, and the click ID.
					if( isFishInScene( 24 ) )
					{
						crabID = 24 + string.Empty;
					}
					else if( isFishInScene( 25 ) )
					{
						crabID = 25 + string.Empty;
					}
					else if( isFishInScene( 26 ) )
					{
						crabID = 26 + string.Empty;
					}
					else
					{
						// With no crab present the last suffix is kept and the disabled sprite is
						// shown. m_iBtnID is parsed from that suffix, so it stays on the last crab
						// seen, or 24 at first.
						crabID = btnHnd.m_szNameSuffix;
						bHasCrab = false;
					}

					if( bHasCrab )
					{
						btnHnd.m_szNameSuffix = crabID;
						btnHnd.m_btn.pressedSprite = DEF_BTN_NAME_PRASS + crabID;
						btnHnd.m_btn.disabledSprite = DEF_BTN_NAME_DISABLE + crabID;
						sprName = DEF_BTN_NAME_NOR + crabID;
					}
					else
					{
						sprName = DEF_BTN_NAME_DISABLE + crabID;
					}
					btnHnd.m_iBtnID = int.Parse( crabID );
				}
				else
				{
					// Only the normal and hover sprites change per frame; the pressed and disabled
					// sprites keep the values from _showTagtList.
					sprName = ( isFishInScene( typeID )? DEF_BTN_NAME_NOR : DEF_BTN_NAME_DISABLE ) + btnHnd.m_szNameSuffix;
				}

				btnHnd.m_btn.normalSprite = sprName;
				btnHnd.m_btn.hoverSprite = sprName;
			}
		}
	}

	/// <summary>
	/// Lightning and wind match by FishKind Flash_Fish and Wind_Fish; every other ID matches the fish
	/// ID. The fish must also pass isInScene with -10.
	/// </summary>
	public bool isFishInScene(int TypeID)
	{
		bool bIsFish = false;
		ControlManager.sFishStatus[] arrFishSts = GameData.m_arrFishInfo;
		
		if( arrFishSts == null )
		{
			return false;
		}

		for( int i = 0, j = arrFishSts.Length ; i < j ; i++ )
		{
			ControlManager.sFishStatus fishSts = arrFishSts[i];
			// A SerialID of -1 ends the scan, so entries after the first -1 are never checked.
			if( fishSts.SerialID == -1 )
			{
				break;
			}
			bool bHitFish = false;
			if( TypeID == DEF_ID_LIGHTNING 
				&& fishSts.FishKind == (int)DrawGizmos.eFishKind.Flash_Fish )
			{
				bHitFish = true;
			}
			else if( TypeID == DEF_ID_WIND 
				&& fishSts.FishKind == (int)DrawGizmos.eFishKind.Wind_Fish )
			{
				bHitFish = true;
			}
			else if( fishSts.ID == TypeID )
			{
				bHitFish = true;
			}
			if( bHitFish 
				&& GameData.isInScene( fishSts.Position , -10 ) )
			{
				bIsFish = true;
				break;
			}
		}
		return bIsFish;
	}
	
	// 新增按鈕
	private OK2_TargetedBtnHnd _creatBtn() 
	{
		return NGUITools.AddChild( m_gridTagtCntr.gameObject, m_goTagtBtnPrefab ).GetComponent< OK2_TargetedBtnHnd >();
	}
	
	// 回收按鈕
	private void _rmBtnToPool( OK2_TargetedBtnHnd btnHnd ) 
	{
		btnHnd.gameObject.SetActive( false );
		m_vecBtnPool.Add( btnHnd );
	}
	
	// 複用 > 重新定位
	private OK2_TargetedBtnHnd _getBtnFromPool()
	{	
		OK2_TargetedBtnHnd btnHnd;
		if( m_vecBtnPool.Count > 0 )
		{
			// Takes the oldest pooled button, or creates one under the grid; either way it is
			// activated before return.
			btnHnd = m_vecBtnPool[0];
			m_vecBtnPool.RemoveAt( 0 );
		}
		else
		{
			btnHnd = _creatBtn();
		}
		btnHnd.gameObject.SetActive( true );

		return btnHnd;
	}
	
	private void _updSort()
	{
		// UIGrid.Reposition lays the grid's children out again after buttons are added, removed or
		// rebound.
		m_gridTagtCntr.Reposition();
	}
	
	#endregion // Private Method

	#region Event Handler

	private void _onBtnClick( OK2_TargetedBtnHnd btnHnd )
	{	
		Debug.LogWarning("onBtnClick " + btnHnd.m_iBtnID );
		// The ID is cast to sbyte, so it must fit in -128 to 127. The crab button carries 24, 25
		// or 26 once _updBtnShow has run.
		GameData.m_cSetLastFishID = (sbyte) btnHnd.m_iBtnID;
		
		if( m_cbIconBtn != null )
		{
			m_cbIconBtn( btnHnd.m_iBtnID );
		}
	}

	#endregion // Event Handler
}
