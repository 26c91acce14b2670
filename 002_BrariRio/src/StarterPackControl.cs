using System;
using UnityEngine;

/// <summary>
/// Pop-up offering one shop package; kept across scene loads and created on demand. It closes
/// itself once the package is bought.
/// </summary>
public class StarterPackControl : MonoBehaviour
{
	public GoodsItem item;
	public TouchableObject closeButton;

	private static StarterPackControl _instance;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		closeButton.SetClickEvent(() => { Hide(); });
		CommonUIControler.eventOnRefreshPackage += OnPackageBought;
	}

	void OnDestroy()
	{
		CommonUIControler.eventOnRefreshPackage -= OnPackageBought;
	}

	/// <summary>
	/// Offers the current starter pack; with oncePerDay it is not offered again on a day it was
	/// already shown (PlayerPrefControler.packageAppearDay).
	/// </summary>
	public static void Show(bool oncePerDay = true)
	{
		if (oncePerDay && PlayerPrefControler.packageAppearDay == today)
		{
			return;
		}
		Show(StarterPack.GetCurrentPackageIndex());
	}

	/// <summary>
	/// Offers the given package unless it is already bought.
	/// </summary>
	public static void Show(int packageIndex)
	{
		if (packageIndex < 0 || PlayerPrefControler.buyPackage[packageIndex] != 0)
		{
			return;
		}
		if (_instance == null)
		{
			_instance = (Instantiate(PrefabAssetManager.Load("Local/CommonUI/StarterPack", typeof(GameObject))) as GameObject).GetComponent<StarterPackControl>();
		}
		_instance.item.Initial(GoodsType.Package, packageIndex);
		_instance.gameObject.SetActive(true);
		PlayerPrefControler.packageAppearDay = today;
		PlayerPrefControler.SavePrefs();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private void OnPackageBought(int index)
	{
		if (index == item.GetIndex())
		{
			Hide();
		}
	}

	private static int today
	{
		get { return (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay); }
	}
}
