/*
 * Keeps static, app-wide state for social logins and for picking battle companions. The login
 * flags and the Facebook user id and last logon day are read from PlayerPrefs on every get and
 * written on every set, so their backing fields only hold the last value seen. The companion lists
 * are filled elsewhere. RefreshCurrentCompanionFriends rebuilds CurrentCompanionFriends from
 * BattleCompanionFriends and BattleCompanionStrangers, using GetRandom to pick distinct friend
 * indices.
 */
using com.lantevan.Friend;
using System.Collections.Generic;
using UnityEngine;
public class NetWorkData
{
	public const string GOOGLE_LOGIN = "google_login";
	public const string FACEBOOK_LOGIN = "facebook_login";
	public const string AMAZON_LOGIN = "amazon_login";
	private const string FACEBOOK_USER_ID = "facebook_user_id";
	private const string FACEBOOK_LAST_LOGON_DAY = "facebook_last_logon_day";

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 when the key was never saved, so this reads 0 until a day is
	/// set.
	/// </summary>
	public static int facebookLastLogonDay { get { _lastDay = PlayerPrefs.GetInt(FACEBOOK_LAST_LOGON_DAY); return _lastDay; } set { _lastDay = value; PlayerPrefs.SetInt(FACEBOOK_LAST_LOGON_DAY, _lastDay); } }
	private static int _lastDay;

	private static string _fbUserid = null;
	/// <summary>
	/// The setter writes only to PlayerPrefs, and the next get refreshes _fbUserid from there.
	/// </summary>
	public static string fbUserid { get { _fbUserid = PlayerPrefs.GetString(FACEBOOK_USER_ID); return _fbUserid; } set { PlayerPrefs.SetString(FACEBOOK_USER_ID, value); } }

	public static Texture FBImage = null;
	public static string FBName = null;

	public static FriendInfo carryFriend = null;
	public static RequestUpdateFBFriends UpdateFBFriends;

	static List<Friend> _battleCompanionFriends = new List<Friend>();
	public static List<Friend> BattleCompanionFriends
	{
		get
		{
			// Assigning null is undone on the next read, which hands back a fresh empty list.
			if (_battleCompanionFriends == null)
			{
				_battleCompanionFriends = new List<Friend>();
			}
			return _battleCompanionFriends;
		}
		set
		{
			_battleCompanionFriends = value;
		}
	}

	static List<Friend> _battleCompanionStrangers = new List<Friend>();
	public static List<Friend> BattleCompanionStrangers
	{
		get
		{
			return _battleCompanionStrangers;
		}
		set
		{
			_battleCompanionStrangers = value;
		}
	}

	static int _facebookLogin = 0;
	public static int facebookLogin
	{
		get
		{
			_facebookLogin = PlayerPrefs.GetInt(FACEBOOK_LOGIN);
			return _facebookLogin;
		}
		set
		{
			_facebookLogin = value;
			PlayerPrefs.SetInt(FACEBOOK_LOGIN, _facebookLogin);
		}
	}

	static int _googleLogin = 0;
	public static int googleLogin
	{
		get
		{
			_googleLogin = PlayerPrefs.GetInt(GOOGLE_LOGIN);
			return _googleLogin;
		}
		set
		{
			_googleLogin = value;
			PlayerPrefs.SetInt(GOOGLE_LOGIN, _googleLogin);
		}
	}

	static int _amazonLogin = 0;
	public static int amazonLogin
	{
		get
		{
			_amazonLogin = PlayerPrefs.GetInt(AMAZON_LOGIN);
			return _amazonLogin;
		}
		set
		{
			_amazonLogin = value;
			PlayerPrefs.SetInt(AMAZON_LOGIN, _amazonLogin);
		}
	}

	static List<Friend> _currentCompanionFriends = new List<Friend>();
	public static List<Friend> CurrentCompanionFriends
	{
		get
		{
			if (_currentCompanionFriends == null)
			{
				_currentCompanionFriends = new List<Friend>();
			}
			return _currentCompanionFriends;
		}
		set
		{
			_currentCompanionFriends = value;
		}
	}

	public static bool emailLogin = false;

	public static void RefreshCurrentCompanionFriends()
	{
		CurrentCompanionFriends.Clear();
		// With more than five friends, the first friend is always kept, then four more from
		// indices 1 to Count-1 with no repeats, then every stranger. For example, 8 friends and 3
		// strangers give 1+4+3 = 8 entries.
		if (BattleCompanionFriends.Count > 5)
		{
			CurrentCompanionFriends.Add(BattleCompanionFriends[0]);
			int[] ramdomsExcepteZero = GetRandom(4, BattleCompanionFriends.Count);
			for (int i = 0; i < 4; i++)
			{
				CurrentCompanionFriends.Add(BattleCompanionFriends[ramdomsExcepteZero[i]]);
			}
			for (int i = 0; i < BattleCompanionStrangers.Count; i++)
			{
				CurrentCompanionFriends.Add(BattleCompanionStrangers[i]);
			}
		}
		else
		{
			for (int i = 0; i < BattleCompanionFriends.Count; i++)
			{
				CurrentCompanionFriends.Add(BattleCompanionFriends[i]);
			}

			// All strangers are added when facebookLogin is 1, otherwise at most two, capped at
			// the list size. For example, 3 strangers while not logged in give 2, and 1 stranger
			// gives 1.
			int needStrangerCount = (facebookLogin == 1) ? BattleCompanionStrangers.Count : 2;
			if (needStrangerCount > BattleCompanionStrangers.Count)
			{
				needStrangerCount = BattleCompanionStrangers.Count;
			}
			for (int i = 0; i < needStrangerCount; i++)
			{
				CurrentCompanionFriends.Add(BattleCompanionStrangers[i]);
			}
		}
	}

	/// <summary>
	/// Needs at least one friend and two strangers, or indexing throws ArgumentOutOfRangeException.
	/// Otherwise it returns exactly three entries.
	/// </summary>
	public static List<Friend> RefreshCurrentCompanionStrangers()
	{
		List<Friend> friends = new List<Friend>();
		friends.Add(BattleCompanionFriends[0]);
		friends.Add(BattleCompanionStrangers[0]);
		friends.Add(BattleCompanionStrangers[1]);
		return friends;
	}

	/// <summary>
	/// Random.Range with ints excludes max, so values fall in [1, max). On a repeat, i-- redraws
	/// that slot. The array holds four, so needCount must be at most 4, and max-1 must be at least
	/// needCount for the loop to finish.
	/// </summary>
	private static int[] GetRandom(int needCount, int max)
	{
		int[] roleIds = new int[4];
		for (int i = 0; i < needCount; i++)
		{
			roleIds[i] = UnityEngine.Random.Range(1, max);
			for (int k = 0; k < i; k++)
			{
				if (roleIds[k] == roleIds[i])
				{
					i--;
					break;
				}

			}
		}
		return roleIds;
	}

}
