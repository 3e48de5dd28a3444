using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of reusable objects; each prefab's name is the name of its pool.
/// </summary>
public class ObjectPooler : MonoBehaviour {
	public static ObjectPooler instance;
	public List<GameObject> pooledPrefabs;

	Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// An inactive object of the pool, or a new copy of the prefab, activated.
	/// </summary>
	public GameObject GetPooledGameObject(string poolName) {
		List<GameObject> pool = GetPool(poolName);
		foreach (GameObject go in pool) {
			if (!go.activeSelf) {
				go.SetActive(true);
				return go;
			}
		}
		GameObject copy = Instantiate(pooledPrefabs.Find(p => p.name == poolName));
		copy.SetActive(true);
		pool.Add(copy);
		return copy;
	}

	/// <summary>
	/// Deactivates the object and leaves it where it is, parent included.
	/// </summary>
	public void DestroyGameObject(GameObject go) {
		go.SetActive(false);
	}

	public void DestroyGameObjectByPoolName(string poolName) {
		foreach (GameObject go in GetPool(poolName)) {
			go.SetActive(false);
		}
	}

	List<GameObject> GetPool(string poolName) {
		List<GameObject> pool;
		if (!pools.TryGetValue(poolName, out pool)) {
			pool = new List<GameObject>();
			pools[poolName] = pool;
		}
		return pool;
	}
}
