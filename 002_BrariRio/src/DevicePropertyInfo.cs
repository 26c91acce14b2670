/*
 * Builds the detail panel for one device type: an image with lock state, name, description, five
 * level stars and five DevicePowerItem rows, one per property index 0–4. Init creates the rows,
 * positions them with InitialItemPosition, builds the stars and calls RefreshInfo. RefreshInfo
 * gives each row the current-level, next-level and level-5 values from the device data. With
 * isAddShow false, the panel switches to whatever type it is refreshed with instead of ignoring
 * other types. ShowUpgradeAnimation flashes the star for a newly gained level.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class DevicePropertyInfo : MonoBehaviour
{
    public GameObject powerItemPrefab;
    public GameObject starPrefab;
    public GameObject starBottomPrefab;
    public NativeTextSprite deviceName;
    public NativeTextSprite deviceDescribe;
    public GameObject starWrapper;
    public Sprite image;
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
    private List<DevicePowerItem> _powerItems = new List<DevicePowerItem>();
    public bool isAddShow = true;
   
    

    private void Awake()
    {
        
    }
    public void Init(DevicesType type)
    {
        _type = type;
        // Rows show an increase only when isAddShow is set and the device is unlocked.
        bool isUnlock = true;
        if (UserInformation.IsDeviceUnlock((int)_type))
        {
            isUnlock = true;
            lockIcon.SetActive(false);
            ShaderAssetManager.ChangeSpriteShader(image, ShaderName.UnlitTransparentVertexColor);
        }
        else
        {
            isUnlock = false;
            lockIcon.SetActive(true);
            ShaderAssetManager.ChangeSpriteShader(image, ShaderName.GreyScale);
        }
        for (int i = 0; i < 5; i++)
        {
            var go = Instantiate(powerItemPrefab) as GameObject;
            var devicePower = go.GetComponent<DevicePowerItem>();
            devicePower.transform.parent = transform;
            // This position is temporary; InitialItemPosition overwrites it right after the loop.
            devicePower.transform.localPosition = new Vector3(200, 190 - 65 * i, -3);
            _powerItems.Add(devicePower);
            devicePower.Init((DeviceProperty)i, isAddShow && isUnlock);
        }
        InitialItemPosition(_type);
        InitStar();
        RefreshInfo(type);
    }

    void InitialItemPosition(DevicesType type)
    {
        // Each row gets a slot, with y = 190 − 75 × slot + 75, so slot 1 is 190 and slot 3 is 40.
        // Rows that share a slot share a y. Types not listed keep the order 0–4, which puts row 0
        // at 265.
        int[] powerOrder = {0, 1, 2, 3, 4};
        switch (type)
        {
            case DevicesType.Rampart:    //栅栏
                powerOrder = new[] {1, 1, 2, 3, 3};
                break;
            case DevicesType.Tripwires:  //铁丝网
                powerOrder = new[] {1, 2, 3, 3, 4};
                    break;
            case DevicesType.Ward:       //防爆墙
                powerOrder = new[] { 1, 2, 3, 3, 4 };
                break;
            case DevicesType.Turret:      //机枪塔
                powerOrder = new[] { 1, 2, 3, 3, 4 };
                break;
            case DevicesType.MachineGunner:  //机械士兵
                powerOrder = new[] { 1, 1, 2, 3, 4 };
                break;
        }
        for (int i = 0; i < 5; i++)
        {
            _powerItems[i].transform.localPosition = new Vector3(200, 190 - 75 * powerOrder[i] + 75, -3);
        }
    }
    private void InitStar()
    {
        for (int i = 0; i < 5; i++)
        {
            var go = (GameObject)Instantiate(starBottomPrefab);
            var starUpper = (GameObject)Instantiate(starPrefab);
            go.transform.parent = starWrapper.transform;
            starUpper.transform.parent = starWrapper.transform;
            go.transform.localPosition = new Vector3(i * 40, 0, -1);
            starUpper.transform.localPosition = new Vector3(i * 40, 0, -2);
            go.SetActive(true);
            starUpper.SetActive(false);
            _starList.Add(starUpper);
        }
    }

    

    public void RefreshInfo(DevicesType type)
    {
        // With isAddShow false, the panel retargets to the passed type. Otherwise, refreshes for
        // other types are ignored below.
        if (!isAddShow)
        {
            _type = type;
            InitialItemPosition(_type);
        }
        if (_type != type && isAddShow)
        {
            return;
        }
        image.SetImageRegion(DeviceDataSettings.GetDeviceImage((int)_type));
        deviceName.text = DeviceDataSettings.GetDeviceName(_type);
        // The description table is indexed by type minus 1, like the other per-type text tables.
        deviceDescribe.text = StaticData.textSettings.DEVICES_DESCRIPTION[(int)_type - 1];
        AnimationForCoroutine.GetPlusStringByTotal(deviceDescribe, 550);
        var starAmount = 0;
        // starAmount stays 0 when the user has no deviceList entry for this type.
        if (UserInformation.deviceList.ContainsKey((int)type))
        {
            starAmount = UserInformation.GetDeviceLevel(_type);
        }
        for (int k = 0; k < _starList.Count; k++)
        {
            // Sets every star on or off, so a lower level also clears stars.
            _starList[k].SetActive(k < starAmount);
        }
        DeviceBaseData deviceData = DeviceDataSettings.GetDeviceData(_type);
        for (int i = 0; i < _powerItems.Count; i++)
        {
            // Unity cannot start coroutines on an inactive object, so refreshing stops while the
            // panel is hidden.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            
            // At level 5 the next value equals the current one, so the row shows no increase.
            // Below 5 the next value is level + 1; at level 2 the row gets entries 2, 3 and 5. The
            // bar maximum always comes from entry 5.
            if (starAmount >= 5)
            {
                StartCoroutine(_powerItems[i].RefreshInfo(deviceData.proData[(DeviceProperty)i][starAmount], deviceData.proData[(DeviceProperty)i][starAmount], deviceData.proData[(DeviceProperty)i][5]));
            }
            else
            {
                StartCoroutine(_powerItems[i].RefreshInfo(deviceData.proData[(DeviceProperty)i][starAmount], deviceData.proData[(DeviceProperty)i][starAmount + 1], deviceData.proData[(DeviceProperty)i][5]));
            }
        }
    }

    public IEnumerator ShowUpgradeAnimation(int level)
    {
        // level is 1-based, so star level − 1 flashes, and the upgrade sound plays after the flash
        // finishes.
        yield return StartCoroutine(AnimationForCoroutine.StarFlashIn(_starList[level - 1], 6, 0.4f));
        SoundManager.GetInstance().Play("upgrade");
    }

    
}
