/*
 * Fills one weapon slot of the player info panel. Properties find and cache child objects on first
 * access. SetGunInfo writes a gun's image, category icon, name and region text, or a placeholder
 * for id 0. The Change button closes the shared GamerInfoUI and opens the weapon screen for the
 * main or secondary slot, as chosen by isMainGun.
 */
using UnityEngine;

public class GamerInfoGun : MonoBehaviour
{
    /// <summary>
    /// Indexed by gun category minus one, so category 1 uses element 0 and category 3 uses element
    /// 2.
    /// </summary>
    public TextureRegion[] GunsTextureRegions;

    public bool isMainGun = true;

    private Sprite _gunImage;
    private Sprite _gunCategory;
    private NativeTextSprite _gunName;
    private NativeTextSprite _gunLocation;

    private TouchableObject _change;
    /// <summary>
    /// Each lazy property repeats its Find when the cached reference compares equal to null, which
    /// includes a destroyed component under Unity's equality rules.
    /// </summary>
    private TouchableObject change
    {
        get
        {
            if (_change == null)
            {
                _change = transform.Find("Change").GetComponent<TouchableObject>();
            }
            return _change;
        }
    }

    private Sprite gunImage
    {
        get
        {
            if (_gunImage == null)
            {
                _gunImage = transform.Find("GunImage").GetComponent<Sprite>();
            }
            return _gunImage;
        }
    }

    private Sprite category
    {
        get
        {
            if (_gunCategory == null)
            {
                _gunCategory = transform.Find("Category").GetComponent<Sprite>();
            }
            return _gunCategory;
        }
    }

    private NativeTextSprite gunName
    {
        get
        {
            if (_gunName == null)
            {
                _gunName = transform.Find("GunName").GetComponent<NativeTextSprite>();
            }
            return _gunName;
        }
    }

    private NativeTextSprite gunLocation
    {
        get
        {
            if (_gunLocation == null)
            {
                _gunLocation = transform.Find("GunLocal/Text").GetComponent<NativeTextSprite>();
            }
            return _gunLocation;
        }
    }

    void Awake()
    {
        change.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.CHANGE_TEXT;

        gunImage.transform.localScale = new Vector3(0.45f, 0.45f, 1);

        // The click closes the info panel before opening the weapon UI for this slot.
        change.SetClickEvent((obj) =>
        {
            GamerInfoUI.instance.Hide();
            HomeUIController.ShowWeaponUI(isMainGun);
        });
    }

    /// <summary>
	/// 设置枪的信息
	/// </summary>
    public void SetGunInfo(int id)
    {

        // Id 0 is the empty slot. Only the name and region texts change, so the image and category
        // keep whatever regions they showed before.
        if (id == 0)
        {
            gunName.text = StaticData.textSettings.TEXT_NONE;
            gunLocation.text = "1";
        }
        else
        {
            GunBaseData gunBaseData = GunDataSettings.GetGunData(id);
            gunImage.SetImageRegion(GunDataSettings.GetGunBigImageByID(id));
            // Category values are treated as one-based. For example, category 2 selects
            // GunsTextureRegions[1].
            category.SetImageRegion(GunsTextureRegions[(int)gunBaseData.category - 1]);
            gunName.text = GunDataSettings.GetGunName((GunType)gunBaseData.gunID);
            gunLocation.text = gunBaseData.regionText;
        }
    }
}
