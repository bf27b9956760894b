// Stand-in for Path-o-logical Games' PoolManager: PoolManager.Pools, SpawnPool and PrefabPool. A pool keeps the
// instances of each prefab; Spawn reuses a despawned one (else instantiates the prefab), Despawn deactivates it for
// reuse, and idle instances above cullAbove are destroyed after cullDelay.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> m_pools = new Dictionary<string, SpawnPool>();

		// A new pool on a new object "<name>Pool"; a name already taken in the loaded scene is refused, as PoolManager
		// does, and the new pool then works unlisted.
		public SpawnPool Create(string poolName)
		{
			SpawnPool pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
			pool.poolName = poolName;
			SpawnPool old;
			if (m_pools.TryGetValue(poolName, out old) && old != null && Host.AllObjects().Contains(old.gameObject))
				Debug.LogError("A pool with the name '" + poolName + "' already exists.");
			else
				m_pools[poolName] = pool;
			return pool;
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public bool matchPoolScale;
		/// <summary>
		/// This list is never read here, while PoolManager's SpawnPool creates these prefab pools
		/// in Awake.
		/// </summary>
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

		readonly List<PrefabPool> m_prefabPools = new List<PrefabPool>();

		public Transform group { get { return transform; } }

		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			// A prefab already pooled here is silently skipped, while PoolManager's
			// CreatePrefabPool throws an exception for it.
			if (m_prefabPools.Any(p => p.prefab == prefabPool.prefab)) return;
			prefabPool.spawnPool = this;
			m_prefabPools.Add(prefabPool);
			prefabPool.PreloadInstances();
		}

		public Transform Spawn(Transform prefab)
		{
			PrefabPool pool = m_prefabPools.FirstOrDefault(p => p.prefab == prefab);
			if (pool == null)
			{
				pool = new PrefabPool(prefab);
				CreatePrefabPool(pool);
			}
			Transform inst = pool.SpawnInstance();
			if (inst == null) return null;
			if (inst.parent != group) inst.parent = group;
			if (matchPoolScale) inst.localScale = Vector3.one;
			inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public bool IsSpawned(Transform instance) { return m_prefabPools.Any(p => p.m_spawned.Contains(instance)); }

		public void Despawn(Transform instance)
		{
			PrefabPool pool = m_prefabPools.FirstOrDefault(p => p.m_spawned.Contains(instance));
			if (pool == null)
			{
				Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " wasn't spawned from this pool.");
				return;
			}
			pool.DespawnInstance(instance, true);
		}

		public void Despawn(Transform instance, float seconds) { StartCoroutine(DoDespawnAfterSeconds(instance, seconds)); }

		IEnumerator DoDespawnAfterSeconds(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (IsSpawned(instance)) Despawn(instance);
		}

		public void DespawnAll()
		{
			foreach (PrefabPool pool in m_prefabPools)
				foreach (Transform inst in pool.m_spawned.ToList()) pool.DespawnInstance(inst, true);
		}

		internal IEnumerator Cull(PrefabPool pool)
		{
			yield return new WaitForSeconds(pool.cullDelay);
			while (pool.m_despawned.Count > pool.cullAbove)
			{
				for (int i = 0; i < pool.cullMaxPerPass && pool.m_despawned.Count > pool.cullAbove; i++)
				{
					Transform inst = pool.m_despawned[0];
					pool.m_despawned.RemoveAt(0);
					Destroy(inst.gameObject);
				}
				yield return new WaitForSeconds(pool.cullDelay);
			}
			pool.m_culling = false;
		}
	}

	public class PrefabPool
	{
		public Transform prefab;
		public SpawnPool spawnPool;
		public int preloadAmount = 1;
		public bool limitInstances;
		public int limitAmount = 100;
		public bool limitFIFO;
		public bool cullDespawned;
		public int cullAbove = 50;
		public int cullDelay = 60;
		public int cullMaxPerPass = 5;
		public bool _logMessages;

		internal readonly List<Transform> m_spawned = new List<Transform>();
		internal readonly List<Transform> m_despawned = new List<Transform>();
		internal bool m_culling;

		public PrefabPool(Transform prefab) { this.prefab = prefab; }

		int totalCount { get { return m_spawned.Count + m_despawned.Count; } }

		internal void PreloadInstances()
		{
			// preloadAmount is not capped, while PoolManager lowers it to limitAmount with a
			// warning when limitInstances is on.
			while (totalCount < preloadAmount)
			{
				Transform inst = SpawnNew();
				m_spawned.Remove(inst);
				m_despawned.Add(inst);
				inst.gameObject.SetActive(false);
			}
		}

		// A despawned instance, else a new one; at the limit the oldest is recycled (limitFIFO) or none is given.
		internal Transform SpawnInstance()
		{
			Transform inst;
			if (m_despawned.Count > 0)
			{
				inst = m_despawned[0];
				m_despawned.RemoveAt(0);
				m_spawned.Add(inst);
			}
			else if (limitInstances && totalCount >= limitAmount)
			{
				if (!limitFIFO || m_spawned.Count == 0) return null;
				DespawnInstance(m_spawned[0], true);
				return SpawnInstance();
			}
			else inst = SpawnNew();
			inst.position = Vector3.zero;
			inst.rotation = Quaternion.identity;
			inst.gameObject.SetActive(true);
			return inst;
		}

		Transform SpawnNew()
		{
			Transform inst = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
			inst.name = prefab.name + (totalCount + 1).ToString("000");
			inst.parent = spawnPool.group;
			if (spawnPool.matchPoolScale) inst.localScale = Vector3.one;
			m_spawned.Add(inst);
			return inst;
		}

		internal void DespawnInstance(Transform inst, bool sendEventMessage)
		{
			m_spawned.Remove(inst);
			m_despawned.Add(inst);
			if (sendEventMessage) inst.gameObject.BroadcastMessage("OnDespawned", spawnPool, SendMessageOptions.DontRequireReceiver);
			inst.gameObject.SetActive(false);
			if (cullDespawned && !m_culling && m_despawned.Count > cullAbove)
			{
				m_culling = true;
				spawnPool.StartCoroutine(spawnPool.Cull(this));
			}
		}
	}
}
