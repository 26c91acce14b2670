/*
 * Single login-reward slot showing a day label, a reward image and an amount, plus claimed and
 * today overlays. Initial sets the content from a bonus entry and the slot's position in the week.
 * SetState then applies the claimed or today look, and switches days 2 and 7 to their gun display
 * once claimed. GetAnimation plays the claim effect that LogonRewardView waits on.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TouchableObject))]
public class RewardItem : BaseMonoBehaviour
{
    public Sprite image;
    public NativeTextSprite number;

    public NativeTextSprite day;

    public GameObject bonusGetTag;
    public GameObject mask;
    public GameObject bgPush;


    /// <summary>
    /// Starts every slot unclaimed and not today until LogonRewardView calls SetState.
    /// </summary>
    void Awake()
    {
        SetState (false, false);
    }


    public void SetBottomTex(TextureRegion selectTex)
    {
        sprite.SetImageRegion(selectTex);
    }
    int _day = 0;
	public void Initial(LogonBonusDataUnit data, int index)
    {
		// Keeps the bonus id so SetState can later swap in the gun display for ids 2 and 7.
		_day = data.id;
        day.text = string.Format(StaticData.textSettings.DAY_TEXT, index.ToString());

		// The gun image replaces the amount only while the player does not yet own that gun;
		// otherwise the entry shows its amount like any other day.
		if (data.id == 2 && !UserInformation.HasGun(112201))
		{
		    number.text = GunDataSettings.GetGunName(GunType.Vortex);
            image.SetImageRegion(GunDataSettings.GetGunBigImageByID(112201));
            image.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
		}
		else if(data.id==7 && !UserInformation.HasGun(122401))
		{
			number.text = GunDataSettings.GetGunName(GunType.Pulsar);
            image.SetImageRegion(GunDataSettings.GetGunBigImageByID(122401));
            image.transform.localScale = new Vector3(0.3f, 0.25f, 1f);
		}
		else
		{
			number.text = "x " + data.amount.ToString();

			if (data.bonusId == 9002)
			{
				//diamond
				image.SetImageRegion (CommonTextureManager.GetDiamondImage (index/2));
			}
			else if (data.bonusId == 9001)
			{
				//coin
				image.SetImageRegion (CommonTextureManager.GetCoinImage (index/2));
			}
			else
			{
				image.SetImageRegion (CommonTextureManager.GetCoinImage (index/2));
			}
		}

        // The seventh slot sits alone on its row, so its background is stretched wider (2.6
        // instead of 1.2).
        if (index == 7)
        {
            transform.Find("Bg").transform.localScale = new Vector3(2.6f, 1, 1);
        }
        else
        {
            transform.Find("Bg").transform.localScale = new Vector3(1.2f, 1f, 1);
        }
    }

    /// <summary>
    /// Shows the claimed tag and yields until the flash and a short pause finish, so the caller can
    /// grant the reward after the effect.
    /// </summary>
    public IEnumerator GetAnimation()
    {
        bonusGetTag.SetActive(true);
        yield return StartCoroutine(AnimationForCoroutine.StarFlashIn(bonusGetTag, 7, 0.5f));
        yield return new WaitForSeconds(0.3f);
    }

	/// <summary>
	/// Claimed slots get a grey image and stop taking touches, while unclaimed slots are white and
	/// touchable. The today highlight is separate from the claimed state.
	/// </summary>
	public void SetState(bool hasGet = false, bool isLatest = false)
	{
		if (hasGet)
		{
			bonusGetTag.SetActive (true);
			image.meshWrapper.Color = Color.gray;
			touchableObject.isTouchAble = false;
		}
		else
		{
			bonusGetTag.SetActive (false);
			image.meshWrapper.Color = Color.white;
			touchableObject.isTouchAble = true;
		}

		if (isLatest)
		{
			bgPush.SetActive (true);
		}
		else
		{
			bgPush.SetActive (false);
		}

		// Once a day 2 or day 7 reward is claimed, the slot shows the gun even if Initial chose
		// the amount because the player already owned it.
		if (_day == 2 && hasGet)
		{
			number.text = GunDataSettings.GetGunName(GunType.Vortex);
            image.SetImageRegion(GunDataSettings.GetGunBigImageByID(112201));
            image.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
		}
		else if (_day == 7 && hasGet)
		{
			number.text = GunDataSettings.GetGunName(GunType.Pulsar);
            image.SetImageRegion(GunDataSettings.GetGunBigImageByID(122401));
            image.transform.localScale = new Vector3(0.3f, 0.25f, 1f);
		}
	}

	private void SetGunNameColor(int quality)
	{
		switch (quality)
		{
		case 0:
			number.textMesh.Color = Color.gray;
			break;
		case 1:
			number.textMesh.Color = Color.green;
			break;
		case 2:
			number.textMesh.Color = new Color (0.5f, 0f, 0.5f, 1f);
			break;
		case 3:
			number.textMesh.Color = new Color (1f, 0.38039216f, 0f);
			break;
		default:
			number.textMesh.Color = new Color (1f, 1f, 1f, 1f);
			break;
		}
	}
}
