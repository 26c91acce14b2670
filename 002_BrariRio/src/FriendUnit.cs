/*
 * One row of the friends list: initial fills the name and level from a FriendInfo, and
 * FriendsViewer can rewrite them later through the properties and the image setters.
 */
using UnityEngine;

public class FriendUnit : MonoBehaviour {
	
	public NativeTextSprite userName;
	public NativeTextSprite userLevel;
	public ImageSwitch image;
	private string _fbname;
	private int _imageIndex;
	private bool _isFacebook;
	private string _fbImageUrl;
	
	void Awake()
	{
	
	}
	public void initial(com.lantevan.Friend.FriendInfo friend)
	{
		userName.text = friend.NickName;
		userLevel.text ="Lv. " + friend.Level.ToString();
	}
	
	public string FBName
	{
		get{return this._fbname;}
		set{_fbname = value;}
	}
	
	public string Name
	{
		get{return userName.text;}
		set{
		    userName.text = value;}
	}
	
	public string FBImageUrl
	{
		get{return this._fbImageUrl;}
		set{_fbImageUrl = value;}
	}
	
	public bool IsFacebook
	{
		get{return this._isFacebook;}
		set{_isFacebook = value;}
	}
	
	public string Level
	{
		get{return userLevel.text;}
		// The getter returns the full displayed text, prefix included, not just the number.
		set{userLevel.text = "Lv." + value;}
	}
	
	public void SetImage(int index)
	{
		image.SetImage(index);
		// Each image setter also sets the icon's scale for that kind of image: 0.51 for built-in
		// icons and 1.2 for Facebook pictures.
		image.transform.localScale = new Vector3(0.51f,0.51f,1);
	}
	public void SetFBImage(TextureRegion fbimage)
	{
		image.SetFBImage(fbimage);
		image.transform.localScale = new Vector3(1.2f,1.2f,1);
	}
}
