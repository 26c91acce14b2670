/*
 * Plain data holder for a friend entry. It keeps the FriendInfo record, a Facebook image URL, the
 * loaded image as a TextureRegion, and a string flag, each exposed as a get/set property.
 */
using com.lantevan.Friend;

public class Friend
{
    private FriendInfo _info = null;

    public FriendInfo info
    {
        get { return _info; }
        set { _info = value; }
    }

    private string _fbImageUrl = null;

    public string facebookImageUrl
    {
        get { return _fbImageUrl; }
        set { _fbImageUrl = value; }
    }

    private TextureRegion _fbImge = null;

    public TextureRegion facebookImage
    {
        get { return _fbImge; }
        set { _fbImge = value; }
    }

    private string _hasFbImage;
    public string hasFacebookImage
    {
        get { return _hasFbImage; }
        set { _hasFbImage = value; }
    }
}
