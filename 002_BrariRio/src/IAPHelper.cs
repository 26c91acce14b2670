using System;
using System.Collections.Generic;
using com.lantevan.iap;
using UnityEngine;

/// <summary>
/// Pays for the shop's products by index: 1..3 diamonds, 4..6 coins, 7 revive, 8..13 packages
/// 0..5, 14 full level for the device given to SelectDevice. A store purchase is credited only
/// after the game server has verified it; Google purchases are verified again once consumed.
/// </summary>
public class IAPHelper
{
	// Placeholder: the game's Google Play licence key goes here.
	private const string PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	private const int REQUEST_CODE = 10001;

	/// <summary>
	/// Store product ids; payment index i sells iapEvent[i - 1].
	/// </summary>
	public static string[] iapEvent = new string[]
	{
		"com.lantevan.zet.diamonds1", "com.lantevan.zet.diamonds2", "com.lantevan.zet.diamonds3",
		"com.lantevan.zet.coins1", "com.lantevan.zet.coins2", "com.lantevan.zet.coins3",
		"com.lantevan.zet.revive",
		"com.lantevan.zet.package0", "com.lantevan.zet.package1", "com.lantevan.zet.package2",
		"com.lantevan.zet.package3", "com.lantevan.zet.package4", "com.lantevan.zet.package5",
		"com.lantevan.zet.devicefulllevel"
	};

	/// <summary>
	/// Coins and diamonds in each of the nine packages (ConstantData.packagePriceData order).
	/// </summary>
	private static int[,] packageData = new int[,]
	{
		{ 2000, 20 }, { 10000, 100 }, { 20000, 250 }, { 18000, 200 }, { 18000, 200 }, { 20000, 250 },
		{ 30000, 0 }, { 65000, 0 }, { 200000, 0 }
	};

	private static bool _isInit;
	private static bool _isSetup;
	private static Action _onFailed;
	private static DevicesType _device;

	public static void Init()
	{
		if (_isInit)
		{
			return;
		}
		_isInit = true;
#if AMAZON
		AmazonIab.Init();
		AmazonIab.SetPurchaseListener(OnAmazonPurchase, result => MainThreadRunner.Run(() => Failed(result.getError())));
		// Purchases the store did not deliver last time arrive here.
		AmazonIab.SetPurchaseUpdateListener(OnAmazonPurchase, delegate { });
#else
		AndroidIab.Init(PUBLIC_KEY);
#endif
	}

	public static void SelectDevice(DevicesType type)
	{
		_device = type;
	}

	/// <summary>
	/// onFailed runs when the store or the server check refuses the purchase.
	/// </summary>
	public static void Pay(int index, Action onFailed = null)
	{
		_onFailed = onFailed;
		string productId = iapEvent[index - 1];
		Init();
#if AMAZON
		AmazonIab.Purchase(productId);
#else
		if (_isSetup)
		{
			AndroidIab.LaunchPurchaseFlow(productId, REQUEST_CODE, OnPurchaseFinished, GameGlobal.Guid);
			return;
		}
		AndroidIab.StartSetup(result => MainThreadRunner.Run(delegate
		{
			_isSetup = result.isSuccess;
			if (_isSetup)
			{
				AndroidIab.LaunchPurchaseFlow(productId, REQUEST_CODE, OnPurchaseFinished, GameGlobal.Guid);
			}
			else
			{
				Failed(result.ToString());
			}
		}));
#endif
	}

	/// <summary>
	/// Packages 6..8 cost diamonds instead of money.
	/// </summary>
	public static void BuyWithDiamonds(int index)
	{
		int price = (int)ConstantData.packagePriceData[index];
		if (CommonUIControler.CheckDiamonds(price))
		{
			UserInformation.diamond -= price;
			GivePackage(index);
		}
	}

	private static void OnPurchaseFinished(IabResult result, Purchase purchase)
	{
		MainThreadRunner.Run(delegate
		{
			if (!result.isSuccess)
			{
				Failed(result.ToString());
				return;
			}
			VerifyPara para = new VerifyPara();
			para.OrderId = purchase.GetOrderId();
			para.SignedData = purchase.GetOriginalJson();
			para.Signature = purchase.GetSignature();
			List<VerifyPara> paras = new List<VerifyPara> { para };
			NetworkCenter.VerifyPurchase(paras, response => MainThreadRunner.Run(delegate
			{
				if (!IsValid(response, para.OrderId))
				{
					Failed("purchase not verified");
					return;
				}
				AndroidIab.ConsumeAsync(purchase, (consumed, consumeResult) => MainThreadRunner.Run(delegate
				{
					if (!consumeResult.isSuccess)
					{
						Failed(consumeResult.ToString());
						return;
					}
					NetworkCenter.VerifyConsume(paras, consumeResponse =>
					{
						if (IsValid(consumeResponse, para.OrderId))
						{
							Credit(purchase.GetSku());
						}
						else
						{
							Failed("consume not verified");
						}
					});
				}));
			}));
		});
	}

	private static void OnAmazonPurchase(Receipt receipt)
	{
		MainThreadRunner.Run(delegate
		{
			if (receipt.isCanceled)
			{
				Failed("canceled");
				return;
			}
			VVerifyAmazon para = new VVerifyAmazon();
			para.UserId = AmazonIab.userId;
			para.ReceiptId = receipt.id;
			string sku = receipt.sku;
			NetworkCenter.VerifyConsumeAmazon(new List<VVerifyAmazon> { para }, response =>
			{
				if (IsValid(response, para.ReceiptId))
				{
					Credit(sku);
				}
				else
				{
					Failed("receipt not verified");
				}
			});
		});
	}

	private static bool IsValid(ResponseVerifyIAP response, string orderId)
	{
		return response != null && response.ResultList != null &&
			response.ResultList.Exists(r => r.OrderId == orderId && r.Result == IAPResult.Valid);
	}

	private static void Credit(string productId)
	{
		int index = Array.IndexOf(iapEvent, productId) + 1;
		if (index == 0)
		{
			Debug.LogError("unknown product: " + productId);
			return;
		}
		_onFailed = null;
		UserInformation.payPoint++;
		if (index <= 3)
		{
			UserInformation.diamond += (int)ConstantData.gemsData[index - 1, 0];
		}
		else if (index <= 6)
		{
			UserInformation.coins += (int)ConstantData.coinsData[index - 4, 0];
		}
		else if (index == 7)
		{
			NetworkCenter.RequestRevive();
			GamingUIControler.Revive();
		}
		else if (index <= 13)
		{
			GivePackage(index - 8);
		}
		else
		{
			UserInformation.FullDeviceLevel(_device);
			HomeUIController.RefreshDeviceInfo(_device);
		}
		NetworkCenter.SaveData();
		DataAnalysis.IAPFinish(index);
	}

	private static void GivePackage(int package)
	{
		UserInformation.coins += packageData[package, 0];
		UserInformation.diamond += packageData[package, 1];
		PlayerPrefControler.buyPackage[package] = 1;
		PlayerPrefControler.SavePrefs();
		CommonUIControler.RefreshPackage(package);
		DataAnalysis.BuyPakageSuccess();
	}

	private static void Failed(string reason)
	{
		DataAnalysis.PayFailed(reason);
		Action onFailed = _onFailed;
		_onFailed = null;
		if (onFailed != null)
		{
			onFailed();
		}
	}
}
