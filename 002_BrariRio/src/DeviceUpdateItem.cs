/*
 * Runs the upgrade card for one device type: it wraps a DevicePropertyInfo panel, an upgrade
 * button with its price, and a white star marking the next level. Awake subscribes RefreshInfo to
 * the static refresh delegate and starts Upgrade on click; OnDestroy unsubscribes. Upgrade shows a
 * red tip while HomeUIController.madeDevice equals this type. Otherwise it asks HomeUIController
 * to upgrade and, on success, plays the star animation.
 */
using UnityEngine;
using System.Collections;
public class DeviceUpdateItem : MonoBehaviour
{
    private DevicesType _type = DevicesType.Rampart;
    public TouchableObject updateButton;
    public NativeTextSprite price;
    public DevicePropertyInfo info;
    public GameObject whiterStar;

    private void Awake()
    {
        HomeUIController.delegateRefreshDevice += RefreshInfo;
        updateButton.SetClickEvent(obj => {
            StartCoroutine(Upgrade());
        });

        
    }

    IEnumerator Upgrade()
    {
        if (HomeUIController.madeDevice == (int)_type)
        {
            TipsWordsView.GetInstance().Show(StaticData.textSettings.DEVICE_IN_MADE, TipsColor.Red);
        }
        else
        {
            whiterStar.SetActive(false);
            if (HomeUIController.UpgradeDevice(_type))
            {
                // The level is read after the upgrade, so the animated star is the newly gained
                // one.
                yield return StartCoroutine(info.ShowUpgradeAnimation(UserInformation.GetDeviceLevel(_type)));
            }
        }
    }

    public void Init(DevicesType type)
    {
        _type = type;
        info.Init(type);
        RefreshInfo(type);
    }

    public void RefreshInfo(DevicesType type)
    {
        if (type == _type)
        {
            info.RefreshInfo(type);
            var starAmount = UserInformation.GetDeviceLevel(_type);
            // Below level 5, the white star sits in the next slot at x = level × 40, and the price
            // comes from upgradePowerPrice[level]. At level 2 that gives x 80 and price entry 2.
            if (starAmount < 5)
            {
                whiterStar.SetActive(true);
                
                whiterStar.transform.localPosition = new Vector3(starAmount * 40, 0, -1.5f);
                updateButton.gameObject.SetActive(true);
                var priceValue = DeviceDataSettings.GetDeviceData(_type).upgradePowerPrice[starAmount];
                price.text = string.Empty + priceValue;

            }
            else
            {
                whiterStar.SetActive(false);
                updateButton.gameObject.SetActive(false);
            }

            // Hides the white star and the upgrade button whenever unlockedLevel is at or above
            // the current unlocked key ID, overriding the branch above.
            if (DeviceDataSettings.GetDeviceData(_type).unlockedLevel >= MissionData.GetUnlockedKeyID())
            {
                whiterStar.SetActive(false);
                updateButton.gameObject.SetActive(false);
            }
            

        }
        
    }

    private void OnDestroy()
    {
        HomeUIController.delegateRefreshDevice -= RefreshInfo;
    }

    
}
