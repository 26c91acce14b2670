using System;
using System.Collections.Generic;

/// <summary>
/// Amazon sign-in (Amazon build): the store's user data gives the Amazon user id, which this
/// device keeps with the account's guid, so the same Amazon user comes back to the same account.
/// </summary>
public class AmazonLogonControl
{
	public static void Logon(Action onLogon)
	{
		// IAPHelper sets up the Amazon store bridge in the Amazon build.
		IAPHelper.Init();
		AmazonIab.SetGetUserDataListener(() => { MainThreadRunner.Run(() => OnUserData(onLogon)); }, null);
	}

	private static void OnUserData(Action onLogon)
	{
		string amazonId = AmazonIab.userId;
		Dictionary<string, string> ids = GameGlobal.dictionaryAmazonToGuid;
		string saved = StorageManager.LoadAmazonId();
		if (ids.Count == 0 && saved != null)
		{
			// Saved as "amazonId,guid;" pairs.
			foreach (string pair in saved.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split(',');
				ids[kv[0]] = kv[1];
			}
		}

		string guid;
		if (!ids.TryGetValue(amazonId, out guid))
		{
			ids.Add(amazonId, GameGlobal.Guid);
			StorageManager.SaveAmazonID(amazonId + "," + GameGlobal.Guid);
		}
		else if (!NetworkCenter.hasInitialed)
		{
			GameGlobal.Guid = guid;
		}

		if (NetworkCenter.hasInitialed)
		{
			onLogon();
		}
		else
		{
			NetworkCenter.Login(() => { NetworkCenter.InitialGameData(onLogon); });
		}
	}
}
