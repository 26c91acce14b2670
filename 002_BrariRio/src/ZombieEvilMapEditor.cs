/*
 * Holds the state of a grid map editor: a background sprite, a grid of integer cells 19 rows by 31
 * columns, weather settings, zombie factory positions and a list of placed obstacles. stateName
 * picks the prefab source: "Device" uses PrefabPlaceableObjects, and "Decoration" uses the
 * listIndex entry of PrefabPlaceableDecorations. placeableObjectIndex then picks a prefab within
 * that source. A single held instance is created lazily by currentPlaceableObject.
 * PlaceDownCurrentAndGetNewObject commits it and spawns a replacement at once, and DestroyCurrent
 * removes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class ZombieEvilMapEditor : MonoBehaviour{

	public List<Obstacle> obstacleList;

	[SerializeField]
	[HideInInspector]
	private Sprite _background;

	public bool isAddWeather = false;
	[HideInInspector]
	private List<WeatherType> _weatherTypeList;
	[HideInInspector]
	public List<GameObject> PrefabPlaceableObjects;
	public ScriptableZombieSetting zombieSettings;
	[HideInInspector]
	public int listIndex = 0;
	private GameObject _instanceOfPlaceObeject;

	[NonSerialized]
	public int col = 31;
	[NonSerialized]
	public int row = 19;

	/// <summary>
	/// Starts with four zeros, the same count as the default weatherTypeList entries.
	/// </summary>
	public List<float> weatherRate = new List<float>(){0,0,0,0};

	[HideInInspector]
	public List<List<GameObject>> PrefabPlaceableDecorations = new List<List<GameObject>>();
	[HideInInspector]
	public List<string> decorationName = new List<string>();
	[SerializeField]
	[HideInInspector]
	public List<Vector2> ZombieFactoryPosition = new List<Vector2>();

	[NonSerialized]
	public string stateName = string.Empty;
	/// <summary>
	/// -1 means nothing is selected; currentPlaceableObject resets it to -1 when it is out of
	/// range.
	/// </summary>
	private int _placeableObjectIndex = -1;

	public TextureRegion background{
		get
		{
			if(_background == null)
			{
				return null;
			}
			return _background.imageRegion;
		}
	}

	public GameObject mapObject
	{
		get{
			if(_background == null)
			{
				return null;
			}
			return _background.gameObject;
		}
	}

	/// <summary>
	/// A nested grid is stored as IntArray rows because Unity's serializer does not handle jagged
	/// arrays. Each new IntArray(new int[31]) binds to the params constructor and wraps its
	/// zero-filled array.
	/// </summary>
	[HideInInspector]
	public IntArray[] cells = new IntArray[]{
		new IntArray(new int[31]),// 0
		new IntArray(new int[31]),// 1
		new IntArray(new int[31]),// 2
		new IntArray(new int[31]),// 3
		new IntArray(new int[31]),// 4
		new IntArray(new int[31]),// 5
		new IntArray(new int[31]),// 6
		new IntArray(new int[31]),// 7
		new IntArray(new int[31]),// 8
		new IntArray(new int[31]),// 9
		new IntArray(new int[31]),// 10
		new IntArray(new int[31]),// 11
		new IntArray(new int[31]),// 12
		new IntArray(new int[31]),// 13
		new IntArray(new int[31]),// 14
		new IntArray(new int[31]),// 15
		new IntArray(new int[31]),// 16
		new IntArray(new int[31]),// 17
		new IntArray(new int[31]),// 18
	};

	public List<WeatherType> weatherTypeList{
		get{
			// An empty list is rebuilt as well, so clearing it brings back the four defaults on
			// the next read.
			if(_weatherTypeList == null || _weatherTypeList.Count == 0){
				_weatherTypeList = null;
				_weatherTypeList = new List<WeatherType>();

				_weatherTypeList.Add(WeatherType.FogSand);
				_weatherTypeList.Add(WeatherType.FogWhite);
				_weatherTypeList.Add(WeatherType.Rain);
				_weatherTypeList.Add(WeatherType.Snow);
			}
			return _weatherTypeList;
		}
	}

	public void SetBackground(TextureRegion region)
	{
		// The sprite is created and parented only once; later calls just swap its image region.
		if(_background == null)
		{
			_background = Sprite.CreateSprite(region);
			_background.transform.parent = transform;
			_background.transform.localPosition = new Vector3(0,0,0);
			
		}
		_background.SetImageRegion(region);
	}

	public int placeableObjectIndex
	{
		get{
			return _placeableObjectIndex;
		}
		set{
			_placeableObjectIndex = value;
		}
	}

	public GameObject currentPlaceableObject
	{
		get
		{
			List<GameObject> list = null;
			if(stateName == "Device")
			{
				list = PrefabPlaceableObjects;
			}
			else if(stateName == "Decoration")
			{
				list = PrefabPlaceableDecorations[listIndex];
			}
			// An index out of range returns null and resets the index to -1. For example, with 3
			// prefabs, index 3 fails because 3 > 2.
			if(_placeableObjectIndex < 0 || _placeableObjectIndex > list.Count - 1)
			{
				_placeableObjectIndex = -1;
				return null;
			}
			// The held instance is reused across reads. It is created only when none exists, then
			// shifted 10 units toward negative z.
			if(_instanceOfPlaceObeject == null)
			{
				_instanceOfPlaceObeject = Instantiate(list[_placeableObjectIndex]) as GameObject;
				_instanceOfPlaceObeject.transform.Translate(new Vector3(0,0,-10));
			}
			return _instanceOfPlaceObeject;
		}
	}

	public void PlaceDownCurrentAndGetNewObject()
	{
		if(stateName == "Device")
		{
			// Device placements are recorded as obstacles, made untouchable and linked back to
			// this editor. currentPlaceableObject returns this same instance here because it is
			// non-null.
			obstacleList.Add(_instanceOfPlaceObeject.GetComponent<Obstacle>());
			currentPlaceableObject.GetComponent<Obstacle>().touchableObject.isTouchAble = false;
			_instanceOfPlaceObeject.GetComponent<Obstacle>().mapEditor = this;
		}
		// Dropping the reference leaves the placed object in the scene so a fresh instance can be
		// spawned from the same index.
		_instanceOfPlaceObeject = null;
		if(stateName == "Device")
		{
			_instanceOfPlaceObeject = Instantiate(PrefabPlaceableObjects[_placeableObjectIndex]) as GameObject;
			_instanceOfPlaceObeject.GetComponent<Obstacle>().initialData(0);
		}
		else if(stateName == "Decoration")
		{
			_instanceOfPlaceObeject = Instantiate(PrefabPlaceableDecorations[listIndex][_placeableObjectIndex]) as GameObject;
		}
		_instanceOfPlaceObeject.transform.Translate(new Vector3(0,0,-10));
	}

	public void DestroyCurrent()
	{
		if(_instanceOfPlaceObeject != null)
		{
			// The reference is kept. Unity treats a destroyed object as equal to null, so the next
			// currentPlaceableObject read creates a fresh one.
			DestroyImmediate(_instanceOfPlaceObeject.gameObject);
		}
	}

	public void GetNewObject()
	{
		if(_placeableObjectIndex < 0)
		{
			// Nothing is spawned when no prefab is selected.
			return;
		}
		if(stateName == "Device")
		{
			// This path leaves out the -10 z shift that the other spawn paths apply.
			_instanceOfPlaceObeject = Instantiate(PrefabPlaceableObjects[_placeableObjectIndex]) as GameObject;
		}
		else if(stateName == "Decoration")
		{
			_instanceOfPlaceObeject = Instantiate(PrefabPlaceableDecorations[listIndex][_placeableObjectIndex]) as GameObject;
		}
	}

	public float tileWidth
	{
		get{
			// Tiles are fixed at 28 by 32, so the 31 by 19 grid spans 868 by 608.
			return 28f;
		}
	}

	public float tileHeight
	{
		get{
			return 32f;
		}
	}

	[Serializable]
	public class IntArray
	{
		[SerializeField]
		private int[] _values;
		
		/// <summary>
		/// new IntArray(5) binds here and makes five zeros. An int[] argument goes to the params
		/// overload instead.
		/// </summary>
		public IntArray(int size) 
		{
			_values = new int[size];
		}
		
		public IntArray()
		{
			_values = new int[0];
		}
		
		public IntArray(params int[] values) 
		{
			// Stores the given array itself, so writes through the indexer change the caller's
			// array too.
			_values = values;
		}
		
		public int this[int index]
		{
			get { return _values[index]; }
			set { _values[index] = value; }
		}
		
		public int Length
		{
			get { return _values.Length; }
		}
	} 
}
