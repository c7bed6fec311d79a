/*
 * Process-wide registry that maps pool names to ObjectPool instances; Spawn and Recycle look up a
 * pool by name and forward the call to it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ObjectPools of the scene by name: each pool adds itself on Start.
/// </summary>
public class PoolManager
{
	private static PoolManager instance;
	private Dictionary<string, ObjectPool> pools = new Dictionary<string, ObjectPool>();

	public static PoolManager Instance() {
		if (instance == null) {
			instance = new PoolManager();
		}
		return instance;
	}

	public void AddPool(string poolName, ObjectPool pool) {
		// Uses indexer assignment, so registering the same name twice keeps the later pool.
		pools[poolName] = pool;
	}

	public Transform Spawn(string poolName, Transform parentTf) {
		ObjectPool pool;
		if (!pools.TryGetValue(poolName, out pool) || pool == null) {
			Debug.LogError("PoolManager: no pool " + poolName);
			return null;
		}
		return pool.New(parentTf);
	}

	public void Recycle(string poolName, Transform obj) {
		ObjectPool pool;
		if (pools.TryGetValue(poolName, out pool) && pool != null) {
			pool.Recycle(obj);
		} else if (obj != null) {
			GameObject.Destroy(obj.gameObject);
		}
	}
}
