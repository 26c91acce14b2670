/*
 * Static event hub for account changes. Code elsewhere subscribes handlers through the public
 * events, and any caller can raise them through these methods. Each method checks for subscribers
 * before invoking, so having none is allowed.
 */
using System;
using UnityEngine;

public class UserInfoListeners {
	static bool _isBindFacebook = false;
	public static event Action delegateUserinfoChange;
	public static event Action delegateUserLogoutFB;
	public static event Action delegateGooglePlusLogon;
	public static event Action delegateGooglePlusLogout;
	public static event Action delegateAmazonLogon;
	public static event Action delegateAmazonLogout;

	public static void ChangeUserinfo(){
		if (delegateUserinfoChange != null) {
			// The binding flag is set only when a handler exists; with no subscriber the flag
			// stays unchanged.
			_isBindFacebook = true;
			delegateUserinfoChange.Invoke();
		}
	}

	/// <summary>
	/// The sign-in state is reset whether or not a handler is subscribed.
	/// </summary>
	public static void LogouFB(){
		NetWorkData.facebookLogin = 0;
		if (delegateUserLogoutFB != null) {
			delegateUserLogoutFB.Invoke();
		}
	}

	public static void GooglePlusLogon(){
		if (delegateGooglePlusLogon != null) {
			delegateGooglePlusLogon.Invoke();
		}
	}

	public static void GooglePlusLogout(){
		if (delegateGooglePlusLogout != null) {
			delegateGooglePlusLogout.Invoke();
		}
	}

	public static void AmazonLogon(){
		if (delegateAmazonLogon != null) {
			delegateAmazonLogon.Invoke();
		}
	}

	public static void AmazonLogout(){
		if (delegateAmazonLogout != null) {
			delegateAmazonLogout.Invoke();
		}
	}
}
