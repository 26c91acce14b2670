/*
 * Shows battle companion friends when NetWorkData.facebookLogin is 1, and a registration warning
 * otherwise. HadBindFacebook runs in Awake and on each user-info change or Facebook logout. It
 * rebuilds the rows with initialFriends, then fills and reveals them with ShowFriends.
 * initialFriends creates one hidden FriendUnit per entry in NetWorkData.BattleCompanionFriends,
 * and ShowFriends pairs friendList[i] with entry i of that list. The data list therefore must not
 * shrink between the two calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendsViewer : MonoBehaviour
{
	public GameObject prefabFriend;
	public UIContainer friendsWrapper;
	public GameObject warningUI;
	public NativeTextSprite warningText;
	
	private TouchableObject _touchObject;
	private TouchableObject _refreshFriends;
	private TouchableObject refreshFriends
	{
		get
		{
			if(_refreshFriends == null)
			{
				_refreshFriends = transform.Find("RefreshFriends").GetComponent<TouchableObject>();
			}
			return _refreshFriends;
		}
	}
	
	void Awake()
	{	
		SetInterrupted ( true );
		HadBindFacebook ( );
		// OnDestroy removes both handlers, so a destroyed viewer is not called back.
		UserInfoListeners.delegateUserinfoChange += HadBindFacebook;
		UserInfoListeners.delegateUserLogoutFB += HadBindFacebook;
		warningText.transform.localScale = new Vector3 ( 0.8f, 1, 1 );
		warningText.text = StaticData.textSettings.REGIST_TIPS ;
		if ( StaticData.language == SystemLanguage.Russian.ToString ( ) )
		{
            AnimationForCoroutine.GetPlusString ( warningText, 200);
		}
		else
		{
            AnimationForCoroutine.GetPlusStringByTotal ( warningText, 200);
		}
		
		refreshFriends.SetClickEvent ( ( TouchWrapper obj ) =>
		                              {
		} );
	}
	void OnDestroy ( )
	{
		UserInfoListeners.delegateUserinfoChange -= HadBindFacebook;
		UserInfoListeners.delegateUserLogoutFB -= HadBindFacebook;
	}

	private void HadBindFacebook()
	{
		initialFriends(  );
		ShowFriends ( );
	}

	private void LogoutFacebook()
	{
		for(int i = 0;i < friendList.Count;i++)
		{
			friendList [ i ].gameObject.SetActive ( false );
		}
	}
	
	private void SetInterrupted(bool isVisible)
	{
		_touchObject = GetComponent<TouchableObject>();
		// The down handler returns the captured flag, which is true when called from Awake.
		_touchObject.SetDownEvent ( ( TouchWrapper obj ) =>
		                           {
			return isVisible;
		});
	}
	
	/**
	 * list of friend units
	 */
	private List<FriendUnit> _friendList;
	private List<FriendUnit> friendList
	{
		get
		{
			if(_friendList == null)
			{
				_friendList = new List<FriendUnit>();
			}
			return _friendList;
		}
	}
	
	public void initialFriends()
	{		
		if(NetWorkData.facebookLogin == 1)
		{			
	        warningUI.SetActive ( false );
	        refreshFriends.gameObject.SetActive ( true );
			friendList.Clear();
			friendsWrapper.RemoveAll();
			Log.Normal("NetWorkData.BattleCompanionFriends.Count:  "+NetWorkData.BattleCompanionFriends.Count);
			for(int i = 0; i < NetWorkData.BattleCompanionFriends.Count; i++)
			{
				FriendUnit friend = ((GameObject)Instantiate(prefabFriend)).GetComponent<FriendUnit>();
				friend.initial(NetWorkData.BattleCompanionFriends[i].info);
				friend.transform.parent = friendsWrapper.transform;
				// Rows are stacked 75 units apart starting at y 120: i = 0 sits at 120, i = 1 at
				// 45 and i = 2 at -30.
				friend.transform.localPosition = new Vector3(0,120-75*i,10);
				friendsWrapper.AddItem(friend.gameObject);
				friendList.Add(friend);
				// Units stay hidden until ShowFriends has set their image, level and name.
				friendList[i].gameObject.SetActive(false);
			}
		}else 
		{
	        warningUI.SetActive ( true );
	        refreshFriends.gameObject.SetActive ( false );
		}
	}
	
	public void ShowFriends()
	{
		if(NetWorkData.facebookLogin == 1)
		{
			Log.Normal("friend list count 1:  "+friendsWrapper.Count);
			for(int i = 0; i < friendList.Count; i++)
			{
				FriendUnit friendUnit = friendList[i];
				Friend friend = NetWorkData.BattleCompanionFriends[i];
				// A downloaded Facebook picture takes priority; without one, the built-in icon at
				// info.DefaultImage is used.
				if(friend.facebookImage != null)
				{
					friendUnit.SetFBImage(friend.facebookImage);
				}
				else
				{
					friendUnit.SetImage(friend.info.DefaultImage);
				}
				friendUnit.Level = "" + friend.info.Level;
				friendUnit.Name = friend.info.NickName;
				friendList[i].gameObject.SetActive ( true );
			}
			Log.Normal("friend list count 2:  "+friendsWrapper.Count);
		}
		else
		{
			// When logged out, existing rows are only hidden here; the next initialFriends clears
			// friendList.
			LogoutFacebook();
		}
	}	
}
