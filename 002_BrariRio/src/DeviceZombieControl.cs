using UnityEngine;
using System;
using System.Collections.Generic;
using Lantevan.Base;

/// <summary>
/// The little zombies that walk through the device previews: a pool and a live list per device
/// type (keyed by the type's name), and a pool of their corpses. Lives with the device screen.
/// </summary>
public class DeviceZombieControl : MonoBehaviour {
	public static DeviceZombieControl instance;
	/// <summary>
	/// True while no control exists, so previews outliving it leave it alone.
	/// </summary>
	public static bool isDestroy = true;

	public GameObject zombiePrefab;
	public GameObject deadPrefab;

	public Dictionary<string, List<DeviceZombie>> deviceZombieListDictionary = new Dictionary<string, List<DeviceZombie>>();
	public Dictionary<string, Pool<DeviceZombie>> deviceZombiePoolDictionary = new Dictionary<string, Pool<DeviceZombie>>();
	private Pool<GameObject> _deadPool;

	void Awake() {
		instance = this;
		isDestroy = false;
		foreach (DevicesType type in Enum.GetValues(typeof(DevicesType))) {
			string key = type.ToString();
			if (deviceZombieListDictionary.ContainsKey(key)) {
				continue;
			}
			deviceZombieListDictionary.Add(key, new List<DeviceZombie>());
			Pool<DeviceZombie> pool = new Pool<DeviceZombie>(() => ((GameObject)Instantiate(zombiePrefab)).GetComponent<DeviceZombie>());
			pool.WhenBusy = zombie => zombie.gameObject.SetActive(true);
			pool.WhenFree = zombie => zombie.gameObject.SetActive(false);
			deviceZombiePoolDictionary.Add(key, pool);
		}
		_deadPool = new Pool<GameObject>(() => (GameObject)Instantiate(deadPrefab));
		_deadPool.WhenBusy = dead => dead.SetActive(true);
		_deadPool.WhenFree = dead => dead.SetActive(false);
	}

	void OnDestroy() {
		isDestroy = true;
		instance = null;
	}

	public GameObject CreateDead() {
		return _deadPool.GetFreeElement();
	}

	public void DestroyDead(GameObject dead) {
		_deadPool.FreeElement(dead);
	}

	public void DestroyZombie(string deviceType, DeviceZombie zombie) {
		deviceZombiePoolDictionary[deviceType].FreeElement(zombie);
	}
}
