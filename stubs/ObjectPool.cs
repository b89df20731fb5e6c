// Stand-in for the object-pool extension methods: a pool of idle copies for each prefab.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool {
	static Dictionary<Component, List<GameObject>> pools = new Dictionary<Component, List<GameObject>>();
	static Dictionary<GameObject, Component> prefabs = new Dictionary<GameObject, Component>();

	public static void CreatePool<T>(this T prefab) where T : Component {
		if (!pools.ContainsKey(prefab)) pools[prefab] = new List<GameObject>();
	}

	// Reuses an idle copy or instantiates one, places it and activates it.
	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component {
		List<GameObject> idle = pools[prefab];
		T obj = idle.Count > 0 ? idle[0].GetComponent<T>() : Object.Instantiate(prefab);
		idle.Remove(obj.gameObject);
		prefabs[obj.gameObject] = prefab;
		obj.transform.position = position;
		obj.gameObject.SetActive(true);
		return obj;
	}

	// Deactivates the object and puts it back in its prefab's pool; one already back stays as it is.
	public static void Recycle<T>(this T obj) where T : Component {
		List<GameObject> idle = pools[prefabs[obj.gameObject]];
		if (idle.Contains(obj.gameObject)) return;
		idle.Add(obj.gameObject);
		obj.gameObject.SetActive(false);
	}
}
