// Stands in for the PathologicalGames "PoolManager" plug-in: SpawnPool components and PoolManager.Pools.
// A pool registers under its poolName when it wakes; Spawn reuses a despawned copy of the prefab or instantiates
// one, places and activates it and broadcasts OnSpawned; Despawn broadcasts OnDespawned, deactivates the copy and
// keeps it (under the pool) for reuse.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";

		// spawned copy -> the serial of its spawn (a delayed despawn only applies to the same spawn)
		Dictionary<Transform, int> _spawned = new Dictionary<Transform, int>();
		Dictionary<Transform, Transform> _prefabOf = new Dictionary<Transform, Transform>();
		Dictionary<Transform, List<Transform>> _despawned = new Dictionary<Transform, List<Transform>>();
		int _serial;

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName))
				poolName = name;
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool pool;
			if (PoolManager.Pools.TryGetValue(poolName, out pool) && pool == this)
				PoolManager.Pools.Remove(poolName);
		}

		public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform); }
		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot, null); }
		public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation, null); }
		public Transform Spawn(Transform prefab, Transform parent) { return Spawn(prefab, prefab.position, prefab.rotation, parent); }

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			Transform inst = null;
			List<Transform> free;
			if (_despawned.TryGetValue(prefab, out free))
			{
				while (inst == null && free.Count > 0)
				{
					inst = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
				}
			}
			if (inst == null)
			{
				inst = Instantiate(prefab, pos, rot);
				_prefabOf[inst] = prefab;
			}
			inst.parent = parent != null ? parent : transform;
			inst.position = pos;
			inst.rotation = rot;
			_spawned[inst] = ++_serial;
			inst.gameObject.SetActive(true);
			inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public bool IsSpawned(Transform instance)
		{
			return instance != null && _spawned.ContainsKey(instance);
		}

		public void Despawn(Transform instance)
		{
			if (!_spawned.Remove(instance))
				return;
			List<Transform> free;
			Transform prefab = _prefabOf[instance];
			if (!_despawned.TryGetValue(prefab, out free))
				_despawned[prefab] = free = new List<Transform>();
			free.Add(instance);
			instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			instance.parent = transform;
		}

		public void Despawn(Transform instance, float delay)
		{
			int serial;
			if (delay <= 0f)
				Despawn(instance);
			else if (_spawned.TryGetValue(instance, out serial))
				StartCoroutine(DespawnLater(instance, delay, serial));
		}

		IEnumerator DespawnLater(Transform instance, float delay, int serial)
		{
			yield return new WaitForSeconds(delay);
			int now;
			if (_spawned.TryGetValue(instance, out now) && now == serial)
				Despawn(instance);
		}
	}
}
