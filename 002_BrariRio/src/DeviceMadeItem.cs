/*
 * Drives one production card for a single device type: image, level stars, stock count, and either
 * a lock screen with a buy offer or the produce, speed-up and fill controls. Awake subscribes to
 * HomeUIController's static amount, refresh and produce delegates and wires each button to a
 * HomeUIController or IAPHelper call. OnDestroy removes those subscriptions. Init must run after
 * Awake, because RefreshInfo and Update read the _type and _data that Init sets. Each frame,
 * Update reads the remaining refresh seconds to set the countdown text, the speed-up price and the
 * progress bar position.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using com.lantevan.device;
public class DeviceMadeItem : MonoBehaviour
{
    public GameObject starPrefab;
    public GameObject starBottomPrefab;
    public Sprite image;
    public NativeTextSprite deviceName;
    public NativeTextSprite amount;
    public NativeTextSprite madePrice;
    public GameObject madeProgress;
    public NativeTextSprite speedPrice;
    public NativeTextSprite unlockText;
    public GameObject starsWrapper;
    public GameObject timeWrapper;
    public NativeTextSprite time;
    public TouchableObject infoButton;
    public TouchableObject madeButton;
    public TouchableObject speedButton;
    public TouchableObject cancelButton;
    public GameObject fillButton;
    public ParticleSystem madeParticle;
    public GameObject progressLine;
    public NativeTextSprite fullLevelText;
    public TouchableObject fullLevelButton;

    /// <summary>
    /// Finds the child named LockIcon under image on first access and caches it for later calls.
    /// </summary>
    private GameObject lockIcon
    {
        get
        {
            if (_lockIcon == null)
            {
                _lockIcon = image.transform.Find("LockIcon").gameObject;
            }
            return _lockIcon;
        }
    }

    private GameObject _lockIcon;
    private DevicesType _type;
    private List<GameObject> _starList = new List<GameObject>();
    /// <summary>
    /// The buy-text color captured in Awake; Update reapplies its RGB with the current alpha every
    /// frame.
    /// </summary>
    private Color c;

    /// <summary>
    /// Stays at 5 until RefreshInfo reads the per-level maximum from _data. Produce and cancel
    /// clicks pass the missing units, so a maximum of 5 with 2 in stock requests 3.
    /// </summary>
    private int _maxAmount = 5;
    private DeviceBaseData _data;

    /// <summary>
    /// Static, so it is shared by every DeviceMadeItem. It is cleared when an unlocked card
    /// refreshes or when any card is destroyed.
    /// </summary>
    private static bool _hasShowFullLevelButton = false;
    /// <summary>
    /// Once set true on this card, nothing here sets it back, so later refreshes keep showing this
    /// card's buy offer.
    /// </summary>
    private bool _needShowFullLevel = false;

    private void Awake()
    {
        c = fullLevelText.textMesh.Color;
        fullLevelText.textMesh.Color = new Color( c.r, c.g, c.b ,AndroidActivityHelper.buyTextAlpha);
        fullLevelText.transform.localScale = new Vector3(AndroidActivityHelper.buyTextScale*0.8f, AndroidActivityHelper.buyTextScale*0.8f, 1);
        fullLevelButton.transform.localScale = new Vector3(AndroidActivityHelper.buyButtonScale, AndroidActivityHelper.buyButtonScale, 1);
        fullLevelButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUY_BUTTON;
        // These are static delegates, so they must be removed in OnDestroy to stop calls into
        // destroyed cards.
        HomeUIController.delegateUpdateDeviceAmount += UpdateAmount;
        HomeUIController.delegateRefreshDevice += RefreshInfo;
        HomeUIController.delegateProduceDevice += ShowMadeAnimation;


        madeButton.SetClickEvent(obj =>
        {
            HomeUIController.ProduceDevice(_type, _maxAmount - UserInformation.GetDeviceAmount((int)_type));

        });

        cancelButton.SetClickEvent(obj =>
        {
            HomeUIController.CancelMadeDevice(_type, _maxAmount - UserInformation.GetDeviceAmount((int)_type));
        });

        infoButton.SetClickEvent(obj =>
        {
            HomeUIController.ShowDeviceDetail(_type);
        });

        fullLevelButton.SetClickEvent(obj =>
        {
            IAPHelper.SelectDevice(_type);
            IAPHelper.Pay(14, null);
        });

        speedButton.SetClickEvent(obj => {
            int i;
            // Reads the cost back from the text UpdateSpeedCost wrote. The free label maps to a
            // cost of 0.
            if (speedPrice.text != "免费") {
                i = int.Parse(speedPrice.text);
            }
            else {
                i = 0;
            }
            // The finish effect plays at the image position only when SpeedMadeDevice reports
            // success.
            if (HomeUIController.SpeedMadeDevice(_type, i)) {
                HomeUIController.FinishDeviceAnimation(image.transform.position);
            }
        });
        speedButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.SPEED_BUTTON;
        fillButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.ALLFILL_BUTTON;
    }

    /// <summary>
    /// InitStar runs before RefreshInfo so that _starList already holds five entries when
    /// RefreshInfo indexes it by level.
    /// </summary>
    public void Init(DevicesType type)
    {
        InitStar();
        _type = type;
        _data = DeviceDataSettings.GetDeviceData(_type);
        RefreshInfo(_type);

    }

    private void InitStar()
    {
        // Each of the five slots puts a hidden upper star (z -2) over a visible bottom star (z
        // -1), 40 units apart; slot 3, for example, sits at x 120. Only the upper stars are kept,
        // and they are lit by level.
        for (int i = 0; i < 5; i++)
        {
            var go = (GameObject) Instantiate(starBottomPrefab);
            var starUpper = (GameObject) Instantiate(starPrefab);
            go.transform.parent = starsWrapper.transform;
            starUpper.transform.parent = starsWrapper.transform;
            go.transform.localPosition = new Vector3(i*40, 0, -1);
            starUpper.transform.localPosition = new Vector3(i*40, 0, -2);

            go.SetActive(true);
            starUpper.SetActive(false);
            _starList.Add(starUpper);
        }
    }

    

    /// <summary>
    /// Remaining refresh seconds for this type, reread every frame in Update.
    /// </summary>
    private int _leftTime;

    private void RefreshInfo(DevicesType type)
    {
        // The refresh delegate reaches every card, so each card ignores types other than its own.
        if (type != _type)
        {
            return;
        }
        image.SetImageRegion(DeviceDataSettings.GetDeviceImage((int)_type));
        deviceName.text = DeviceDataSettings.GetDeviceName(_type);
        var starAmount = UserInformation.GetDeviceLevel(_type);
        for (int k = 0; k < starAmount; k++)
        {
            _starList[k].SetActive(true);
        }

        madeProgress.SetActive(false);

        // The locked branch returns early, so the max amount, price and button states below are
        // updated only for unlocked devices.
        var isUnlock = UserInformation.IsDeviceUnlock((int)_type);
        if (isUnlock)
        {
            _hasShowFullLevelButton = false;
            starAmount = UserInformation.GetDeviceLevel(_type);
            lockIcon.SetActive(false);
            ShaderAssetManager.ChangeSpriteShader(image, ShaderName.UnlitTransparentVertexColor);
            madeButton.gameObject.SetActive(true);
            amount.gameObject.SetActive(true);
            unlockText.gameObject.SetActive(false);
            fullLevelButton.gameObject.SetActive(false);
            fullLevelText.gameObject.SetActive(false);
        }
        else
        {
            timeWrapper.SetActive(false);
            speedButton.gameObject.SetActive(false);
            amount.gameObject.SetActive(false);
            lockIcon.SetActive(true);
            ShaderAssetManager.ChangeSpriteShader(image, ShaderName.GreyScale);
            // The table is indexed by type minus 1, because types start at 1 (DeviceUIControl
            // creates them as i + 1).
            unlockText.text = StaticData.textSettings.UNLOCK_DEVICE[(int)_type-1];
            AnimationForCoroutine.GetPlusStringByTotal(unlockText, 500f);
            unlockText.gameObject.SetActive(true);
            madeButton.gameObject.SetActive(false);

           


            // A locked card claims the buy offer only if the shared flag is clear. Locked cards
            // that refresh after it, before any unlocked card clears the flag, show the unlock
            // text instead.
            if (!_hasShowFullLevelButton)
            {
                _hasShowFullLevelButton = true;
                _needShowFullLevel = true;
            }

            if (_needShowFullLevel)
            {
                unlockText.gameObject.SetActive(false);
                fullLevelText.gameObject.SetActive(true);
                fullLevelText.text = StaticData.textSettings.DEVICE_FULL_LEVEL;
                fullLevelButton.gameObject.SetActive(true);
            }
            else
            {
                fullLevelButton.gameObject.SetActive(false);
                fullLevelText.gameObject.SetActive(false);
            }
            return;
        }
      
        // proData is indexed by property and then by star level, so a device with 2 stars reads
        // entry 2.
        _maxAmount = (int)_data.proData[DeviceProperty.Max_Amount][starAmount];
        amount.text = UserInformation.GetDeviceAmount((int)_type) + "/" + _maxAmount;


        try
        {
            var info = UserInformation.deviceList[(int)_type];
            // The price is the per-unit coin cost times the missing units: 10 coins at 2/5 shows
            // "30". A per-unit cost of zero shows the free label instead.
            madePrice.text = string.Empty + _data.GetProduceCoins(starAmount)*(_maxAmount - UserInformation.GetDeviceAmount((int)_type) );
            if (_data.GetProduceCoins(starAmount) == 0)
            {
                madePrice.text = "免费";
            }
            UpdateSpeedCost();
            // There are three states. Full stock shows only the fill button. Below full with no
            // countdown shows produce. A running countdown shows speed-up, progress and the timer.
            if (info.Amount == _maxAmount)
            {

                madeButton.gameObject.SetActive(false);
                speedButton.gameObject.SetActive(false);
                fillButton.SetActive(true);
                timeWrapper.SetActive(false);
            }
            else
            {
                fillButton.SetActive(false);
                if (info.LeftTime <= 0)
                {
                    madeButton.gameObject.SetActive(true);
                    speedButton.gameObject.SetActive(false);
                    timeWrapper.SetActive(false);
                }
                else
                {
                    madeButton.gameObject.SetActive(false);
                    speedButton.gameObject.SetActive(true);
                    madeProgress.SetActive(true);
                    timeWrapper.SetActive(true);

                }
            }
        }
        catch (Exception e)
        {
            // Any exception in this block, for example a type missing from deviceList, is logged
            // and leaves the rest of the card as it was.
            Debug.LogError(e);
        }
        
    }

    /// <summary>
    /// Integer division turns seconds into whole minutes. The price then comes in tiers: under 10
    /// minutes costs minutes + 1, 10 to 59 costs 10 + (minutes − 10) / 2, and 60 or more costs 35 +
    /// (minutes − 60) / 10. For example, 9 → 10, 30 → 20, 59 → 34, 60 → 35 and 120 → 41. Tutorial
    /// steps up to 6 make it free.
    /// </summary>
    private void UpdateSpeedCost()
    {
        var second = UserInformation.GetDeviceRefreshSeconds((int) _type)/60;
        if (TutorialsControler.GetCurrentStep() <= 6) {
            speedPrice.text = "免费";
            return;
        }
        if (second < 10)
        {
            speedPrice.text = string.Empty + (second + 1);
        }
        else if (second < 60)
        {
            speedPrice.text = string.Empty + (10 + (second - 10)/2);
        }
        else
        {
            speedPrice.text = string.Empty + (35 + (second - 60)/10);
        }
    }

    private void UpdateAmount(DevicesType type)
    {
        if (type == _type)
        {
            // Uses the _maxAmount from the last RefreshInfo; only the current stock is reread.
            amount.text = UserInformation.GetDeviceAmount((int)_type) + "/" + _maxAmount;
        }
    }

    private void ShowMadeAnimation(DevicesType type)
    {
        if (type == _type)
        {
            madeParticle.gameObject.SetActive(true);
            madeParticle.Emit(2);
            madeParticle.Play();
            // Resets the progress bar to y −140, the empty end of the range Update moves it
            // through.
            madeProgress.transform.localPosition = new Vector3(0,-140,0);


        }
    }

    /// <summary>
    /// Runs every frame for locked cards too, and reads the _data set in Init.
    /// </summary>
    private void Update()
    {
        fullLevelText.textMesh.Color = new Color(c.r, c.g, c.b, AndroidActivityHelper.buyTextAlpha);
        _leftTime = UserInformation.GetDeviceRefreshSeconds((int)_type);

        UpdateSpeedCost();

        time.text = TimeController.GetTimeTextBySeconds(_leftTime, true);

        // The bar rises from −140 by 280 × (1 − (leftTime mod (produceTime + 1)) / produceTime).
        // With produceTime 60 and leftTime 90: 90 mod 61 = 29, 1 − 29/60 ≈ 0.52, so y ≈ 4.7. The
        // bar is not moved when leftTime is an exact multiple of produceTime.
        if (_leftTime % _data.produceTime != 0)
        {
            madeProgress.transform.localPosition = new Vector3(0, -140 + 280*(1 - ((float) _leftTime%(_data.produceTime + 1))/_data.produceTime), 0);
        }

        // A remainder of 1 marks the last second of a unit's cycle, which triggers the finish
        // effect while progress is visible.
        if (madeProgress.activeInHierarchy && _leftTime%_data.produceTime == 1)
        {
            HomeUIController.FinishDeviceAnimation(image.transform.position);
        }

        // Hides the progress bar and timer once the countdown reaches zero.
        if (_leftTime == 0 && madeProgress.activeSelf)
        {
            madeProgress.SetActive(false);
            timeWrapper.SetActive(false);
        }
        
    }

    private void OnDestroy()
    {
        HomeUIController.delegateUpdateDeviceAmount -= UpdateAmount;
        HomeUIController.delegateRefreshDevice -= RefreshInfo;
        HomeUIController.delegateProduceDevice -= ShowMadeAnimation;
        // Clears the shared flag so a rebuilt set of cards starts with the buy offer unclaimed.
        _hasShowFullLevelButton = false;
    }
}
