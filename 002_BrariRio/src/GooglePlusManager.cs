using System;

/// <summary>
/// Google+ sign-in: connects through PlusPlugin, then binds the Google id to the player's
/// account on the game server. With no player data loaded yet it signs in first, to the account
/// this device last bound to that Google id if there is one.
/// </summary>
public class GooglePlusManager
{
	public static string googleId;

	private static bool _isSetup;
	private static bool _isConnected;
	private static Action _onLogon;

	/// <summary>
	/// onLogon runs once the Google id is bound; a failed or cancelled connection raises
	/// PlusPlugin.onConnectionFailed/onConnectionCanceled instead.
	/// </summary>
	public static void Logon(Action onLogon)
	{
		_onLogon = onLogon;
		if (!_isSetup)
		{
			_isSetup = true;
			PlusPlugin.Setup();
			PlusPlugin.onConnected += OnConnected;
			PlusPlugin.onDisconnected += delegate { _isConnected = false; };
		}
		if (_isConnected)
		{
			OnConnected();
		}
		else
		{
			PlusPlugin.Login();
		}
	}

	public static void Logout()
	{
		PlusPlugin.Logout();
		_isConnected = false;
		googleId = null;
		UserInfoListeners.GooglePlusLogout();
	}

	private static void OnConnected()
	{
		_isConnected = true;
		MainThreadRunner.Run(delegate
		{
			googleId = PlusPlugin.playerID;
			UserInfoListeners.GooglePlusLogon();
			Action onLogon = _onLogon;
			_onLogon = null;
			if (onLogon == null)
			{
				return;
			}
			if (NetworkCenter.hasInitialed)
			{
				NetworkCenter.BindAccount(googleId, false, onLogon);
				return;
			}
			GameGlobal.GetGoogleIds();
			string guid;
			if (GameGlobal.dictionaryGoogleToGuid.TryGetValue(googleId, out guid))
			{
				GameGlobal.Guid = guid;
			}
			NetworkCenter.Login(() =>
			{
				NetworkCenter.InitialGameData(() => { NetworkCenter.BindAccount(googleId, false, onLogon); });
			});
		});
	}
}
