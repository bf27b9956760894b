/*
 * Creates six PoolManager spawn pools in Awake (fish, bullet, score, coin, coin effect, head),
 * parents their groups under container transforms and registers a prefab pool for each prefab. The
 * Create methods spawn from these pools. CreateFish also places the fish, initialises its
 * OK2_fishHnd and stores it in GameData.m_arrFishHnd at the given slot, so init must run first to
 * cache OK2_GameData.Instance. The Clear methods despawn an instance, at once or after a delay,
 * only when its pool reports it as spawned, and the fish variants also null its slot in
 * m_arrFishHnd. clear despawns everything in all six pools.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class OK2_PoolMgr : MonoBehaviour {
	
	private static OK2_PoolMgr m_Instance;

	public List<Transform> m_vecFishPrefab;
	/// <summary>
	/// Preload counts paired by index with m_vecFishPrefab; a missing entry means 1 and a 0 entry
	/// means 10, as set in _setPool.
	/// </summary>
	public List<int> m_vecFishDefNum;
	public List<Transform> m_vecBulletPrefab;
	public List<int> m_vecBulletDefNum;
	public Transform m_ScorePrefab;
	public Transform m_CoinPrefab;
	public Transform m_CoinEfftPrefab;
	public Transform m_HeadPrefab;

	public Transform m_tfFishCntr;
	public Transform m_tfBulletCntr;
	public Transform m_tfScoreCntr;
	public Transform m_tfCoinCntr;
	
	[HideInInspector] public SpawnPool m_PoolFish;
	[HideInInspector] public SpawnPool m_PoolBullet;
	[HideInInspector] public SpawnPool m_poolScore;
	[HideInInspector] public SpawnPool m_poolCoin;
	[HideInInspector] public SpawnPool m_poolCoinEfft;
	[HideInInspector] public SpawnPool m_poolHead;
	
	public List<OK2_fishPoolCtrl> m_vecFishPool;
	
	/// <summary>
	/// Cached in init rather than Awake. CreateFish and ClearFish read it, so they need init called
	/// first.
	/// </summary>
	private OK2_GameData GameData;	
	
	public static OK2_PoolMgr Instance 
	{ 
		get {
			return m_Instance;
		}
	}

	void Awake() 
	{
		// Each Awake overwrites the static, so the last instance to wake is the one Instance
		// returns.
		m_Instance = this;

		m_PoolFish = PoolManager.Pools.Create("fish");
		m_PoolBullet = PoolManager.Pools.Create("bullet");
		m_poolScore = PoolManager.Pools.Create("score");
		m_poolCoin = PoolManager.Pools.Create("coin");
		m_poolCoinEfft = PoolManager.Pools.Create("coinEfft");
		m_poolHead = PoolManager.Pools.Create("head");
		
		_initPool( m_PoolFish, m_tfFishCntr );
		_initPool( m_PoolBullet, m_tfBulletCntr );
		_initPool( m_poolScore, m_tfScoreCntr );
		_initPool( m_poolCoin, m_tfCoinCntr );
		// The coin effect and head pools share the coin container.
		_initPool( m_poolCoinEfft, m_tfCoinCntr );
		_initPool( m_poolHead, m_tfCoinCntr );

		_setPool( m_PoolFish, m_vecFishPrefab, m_vecFishDefNum );
		_setPool( m_PoolBullet, m_vecBulletPrefab, m_vecBulletDefNum );
		_setPool( m_poolScore, m_ScorePrefab, 1 );
		_setPool( m_poolCoin, m_CoinPrefab, 1 );
		_setPool( m_poolCoinEfft, m_CoinEfftPrefab, 1 );
		_setPool( m_poolHead, m_HeadPrefab, 1 );
	}



	// Use this for initialization
	void Start () 
	{
		this.enabled = false;
	}
	#region Public Method
	
	public void init()
	{
		GameData = OK2_GameData.Instance;

	}
	
	public void clear()
	{
		m_PoolFish.DespawnAll();
		
		m_PoolBullet.DespawnAll();
		
		m_poolScore.DespawnAll();
		
		m_poolCoin.DespawnAll();

		m_poolCoinEfft.DespawnAll();

		m_poolHead.DespawnAll();
	}

	#endregion // Public Method

	#region Private Method

	private void _initPool( SpawnPool pool, Transform cntr )
	{
		// Spawned instances use the pool's scale. The pool group is moved under the given
		// container with its scale reset to one.
		pool.matchPoolScale = true;
		pool.group.parent = cntr;
		pool.transform.localScale = Vector3.one;
	}

	private void _setPool( SpawnPool pool, List<Transform> vecTf, List<int> vecDefNum )
	{
		// Null prefabs are skipped but keep their index, so counts stay aligned. Example: prefabs
		// [A, null, C] with counts [5, 3] preload A with 5, skip the null, and give C 1 because
		// counts has no index 2.
		for( int i = 0, j = vecTf.Count ; i < j ; i++ )
		{
			if( vecTf[i] == null )
			{
				continue;
			}
			if( vecDefNum.Count > i )
			{
				_setPool( pool, vecTf[i], vecDefNum[i] );
			}
			else
			{
				_setPool( pool, vecTf[i], 1 );
			}
		}
	}

	private void _setPool( SpawnPool pool, Transform tf, int preloadAmount = 1 ) 
	{
		PrefabPool poolPref = new PrefabPool( tf );
		// A preload of 0 becomes 10, and the cull threshold follows the same value. Despawned
		// instances above it are culled one per pass with a 10 second delay, and instances are
		// capped at 500 per prefab with FIFO recycling off.
		poolPref.preloadAmount = preloadAmount == 0? 10 : preloadAmount;
		poolPref.limitInstances = true;
		poolPref.limitFIFO = false;
		poolPref.limitAmount = 500;
		poolPref.cullDespawned = true;
		poolPref.cullAbove = preloadAmount == 0? 10 : preloadAmount;
		poolPref.cullDelay = 10;
		poolPref.cullMaxPerPass = 1;
		poolPref._logMessages = false;

		pool._perPrefabPoolOptions.Add( poolPref );

		pool.CreatePrefabPool( poolPref );
	}

	public Transform CreateFish( int fishTypeID, int arrIndex, Vector3 v3NowPos, Vector3 v3NxtPos, int FishKind, bool dontDel = false )
	{
		// fishTypeID indexes m_vecFishPrefab directly, so it must be within that list.
		Transform tfFish = m_PoolFish.Spawn( m_vecFishPrefab[ fishTypeID ] );
		
		if( tfFish != null )
		{
			tfFish.localPosition = v3NowPos;
			// When arrIndex is outside m_arrFishHnd the fish is still spawned and returned, but it
			// is not initialised or stored.
			if( GameData.m_arrFishHnd.Length > arrIndex )
			{
				OK2_fishHnd fishHnd = tfFish.GetComponent<OK2_fishHnd>();
				fishHnd.setPosition( v3NowPos , v3NxtPos );
				// Uses the first entry of m_vecMainScript, so that list must not be empty.
				fishHnd.init( GameData.m_vecMainScript[0].m_iMainScriptID , FishKind , dontDel);
				GameData.m_arrFishHnd[ arrIndex ] = fishHnd;
			}
			else
			{
				string log = "Fish length is not enough! len = " + GameData.m_arrFishHnd.Length + " , index = " + arrIndex;
				Debug.LogError( log );
				DebugConsole.LogWarning( log );
			}
		}
		else
		{
			string log = "▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲ CreateFish Error! len = " + GameData.m_arrFishHnd.Length + " , index = " + arrIndex;
			Debug.LogError( log );
			DebugConsole.LogWarning( log );
		}
		return tfFish;
	}
	
	public Transform CreateBullet( int indexID, Vector3 v3Position )
	{
		Transform tfBullet = m_PoolBullet.Spawn( m_vecBulletPrefab[indexID] );
		// At the pool's cap no bullet is spawned and null is returned.
		if( tfBullet != null )
		{
			tfBullet.localPosition = v3Position;
		}
		return tfBullet;
	}
	
	public Transform CreateScore()
	{
		return m_poolScore.Spawn( m_ScorePrefab );
	}
	
	public Transform CreateCoin()
	{
		return m_poolCoin.Spawn( m_CoinPrefab );
	}

	public Transform CreateCoinEfft()
	{
		return m_poolCoinEfft.Spawn( m_CoinEfftPrefab );
	}

	public Transform CreateHead()
	{
		return m_poolHead.Spawn( m_HeadPrefab );
	}
	
	public void ClearFish( Transform tfFish, float delayTime = 0 )
	{
		// The serial ID comes from a linear search of AllFishMgr.m_vecInSceneFish. If nothing
		// matches, ID stays -1: the despawn still happens and the range check below skips the slot
		// clear.
		int ID = -1;	
		OK2_fishHnd[] arrFishHnd = GameData.m_arrFishHnd;
		List<OK2_fishHnd> vecInSceneFish = OK2_GlobalResource.Instance.AllFishMgr.m_vecInSceneFish;
		for( int i = 0, j = vecInSceneFish.Count ; i < j ; i++ )
		{
			if( vecInSceneFish[i].transform == tfFish )
			{
				ID = vecInSceneFish[i].m_fishInfo.SerialID;
				break;
			}
		}
		if( ID == -1 )
		{
			Debug.LogError( "SID = -1" );
		}
		if( m_PoolFish.IsSpawned( tfFish ) )
		{
			// A delay of exactly 0 despawns at once; any other value goes to the delayed Despawn
			// overload.
			if( delayTime == 0 )
			{
				m_PoolFish.Despawn( tfFish );
			}
			else
			{
				m_PoolFish.Despawn( tfFish, delayTime );
			}
			
			if( arrFishHnd != null
				&& arrFishHnd.Length > ID 
				&& ID >= 0 )
			{
				arrFishHnd[ ID ] = null;
			}
		}
		else
		{
			Debug.LogError( "███████████ Despawn err! doesn't contains the fish ██████████" );
		}
	}
	
	public void ClearFish( int arrIndex, float delayTime = 0 )
	{
		// The slot must hold a handler. It is nulled before the spawned check, so the slot is
		// freed even when the pool does not report the fish as spawned.
		Transform tfFish = GameData.m_arrFishHnd[arrIndex].transform;

		GameData.m_arrFishHnd[arrIndex] = null;
		if( m_PoolFish.IsSpawned( tfFish ) )
		{
			if( delayTime == 0 )
			{
				m_PoolFish.Despawn( tfFish );
			}
			else
			{
				m_PoolFish.Despawn( tfFish , delayTime );
			}
		}
		else
		{
			Debug.LogWarning( "Despawn err! doesn't contains the fish" );
		}
	}

	public void ClearBullet( Transform tfBullet , float delayTime = 0 )
	{
		// Same spawned check and zero-delay rule as ClearFish, but with no GameData bookkeeping.
		// ClearScore, ClearCoin, ClearCoinEfft and ClearHead repeat this for their own pools.
		if( m_PoolBullet.IsSpawned( tfBullet ) )
		{
			if( delayTime == 0 )
			{
				m_PoolBullet.Despawn( tfBullet );
			}
			else
			{
				m_PoolBullet.Despawn( tfBullet , delayTime );
			}
		}
		else
		{
			Debug.LogWarning( "Despawn err! doesn't contains the bullet" );
		}
	}
	
	public void ClearScore( Transform tfScore , float delayTime = 0 )
	{
		if( m_poolScore.IsSpawned( tfScore ) )
		{
			if( delayTime == 0 )
			{
				m_poolScore.Despawn( tfScore );
			}
			else
			{
				m_poolScore.Despawn( tfScore , delayTime );
			}
		}
		else
		{
			Debug.LogWarning( "Despawn err! doesn't contains the score" );
		}
	}

	public void ClearCoin( Transform tfCoin , float delayTime = 0 )
	{
		if( m_poolCoin.IsSpawned( tfCoin ) )
		{
			if( delayTime == 0 )
			{
				m_poolCoin.Despawn( tfCoin );
			}
			else
			{
				m_poolCoin.Despawn( tfCoin , delayTime );
			}
		}
		else
		{
			Debug.LogWarning( "Despawn err! doesn't contains the coin" );
		}
	}
	
	public void ClearCoinEfft( Transform tfCoinEfft , float delayTime = 0 )
	{
		if( m_poolCoinEfft.IsSpawned( tfCoinEfft ) )
		{
			if( delayTime == 0 )
			{
				m_poolCoinEfft.Despawn( tfCoinEfft );
			}
			else
			{
				m_poolCoinEfft.Despawn( tfCoinEfft , delayTime );
			}
		}
		else
		{
			Debug.LogWarning( "Despawn err! doesn't contains the coinEfft" );
		}
	}
	
	public void ClearHead( Transform tfHead , float delayTime = 0 )
	{
		if( m_poolHead.IsSpawned( tfHead ) )
		{
			if( delayTime == 0 )
			{
				m_poolHead.Despawn( tfHead );
			}
			else
			{
				m_poolHead.Despawn( tfHead , delayTime );
			}
		}
		else
		{
			Debug.LogWarning( "Despawn err! doesn't contains the Head" );
		}
	}
	#endregion // Private Method
}
