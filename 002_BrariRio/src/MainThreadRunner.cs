using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands work from any thread to the main loop, and runs coroutines for static code. The boot
/// object adds it; code that needs it before then gets one made on first use.
/// </summary>
public class MainThreadRunner : MonoBehaviour
{
	private static MainThreadRunner _instance;
	private static readonly Queue<Action> _actions = new Queue<Action>();

	private static MainThreadRunner Instance
	{
		get
		{
			if (_instance == null)
			{
				new GameObject("MainThreadRunner").AddComponent<MainThreadRunner>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Safe from any thread: the action runs in a later Update of the main loop, in order.
	/// </summary>
	public static void Run(Action action)
	{
		lock (_actions)
		{
			_actions.Enqueue(action);
		}
	}

	public static Coroutine RunCoroutine(IEnumerator routine)
	{
		return Instance.StartCoroutine(routine);
	}

	public static void StopAllCoro()
	{
		if (_instance != null)
		{
			_instance.StopAllCoroutines();
		}
	}

	private void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private void Update()
	{
		while (true)
		{
			Action action;
			lock (_actions)
			{
				if (_actions.Count == 0)
				{
					return;
				}
				action = _actions.Dequeue();
			}
			// One failing action is logged and does not hold back the ones queued after it.
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}
