/*
 * Drives an on/off switch for the notification setting kept in
 * UserInformation.receiveNotification. Awake labels the switch and draws the stored state. A click
 * on the touch area flips the flag, redraws the knob, touch area, label and backgrounds, and sends
 * the new setting through NetworkCenter. Child objects are looked up by name on first use and
 * cached.
 */
using UnityEngine;
using Kogarasi.WebView;

public class NotificationSwitch : MonoBehaviour
{
    BaseButton _point;
    public GameObject onBottom;
    public GameObject offBottom;
    NativeTextSprite _text;
    private Vector3 _offPosition = new Vector3(80, 16, -5);
    private Vector3 _onPosition = new Vector3(40, 16, -5);
    TouchableObject _touchObj;

    /// <summary>
    /// Null until first read, then found as child Point and cached.
    /// </summary>
    private BaseButton point
    {
        get
        {
            if (_point == null)
            {
                _point = transform.Find("Point").GetComponent<BaseButton>();
            }
            return _point;
        }
    }

    private NativeTextSprite text
    {
        get
        {
            if (_text == null)
            {
                _text = transform.Find("Text").GetComponent<NativeTextSprite>();
            }
            return _text;
        }
    }

    TouchableObject touchObj
    {
        get
        {
            if (_touchObj == null)
            {
                _touchObj = transform.Find("TouchObject").GetComponent<TouchableObject>();
            }
            return _touchObj;
        }
    }

    void Awake()
    {
        this.transform.Find("notifi").GetComponent<NativeTextSprite>().text = StaticData.textSettings.NOTIFICATION_BUTTON;
        this.text.gameObject.SetActive(true);
        InitPoint();
    }

    private void SetNotiState(bool isOn)
    {
        if (isOn)
        {
            point.transform.localPosition = new Vector3(94, 0, -3);
            touchObj.transform.localPosition = new Vector3(50, 0, -3);
            text.transform.localPosition = _onPosition;
            text.text = "ON";
            text.text = "I";
            onBottom.SetActive(true);
            offBottom.SetActive(false);
        }
        else
        {
            point.transform.localPosition = new Vector3(34, 0, -3);
            touchObj.transform.localPosition = new Vector3(90, 0, -3);
            text.transform.localPosition = _offPosition;
            text.text = "OFF";
            text.text = "O";
            onBottom.SetActive(false);
            offBottom.SetActive(true);
        }
    }

    private void InitPoint()
    {
        SetNotiState(UserInformation.receiveNotification);
        this.touchObj.SetClickEvent((TouchWrapper obj) =>
        {
            ChangeNoti();
        });
    }

    /// <summary>
    /// Turning off sends the NetworkCenter call before changing the local flag, while turning on
    /// changes the flag and visuals first and then sends it. The log shows the value from before
    /// the change.
    /// </summary>
    private void ChangeNoti()
    {
        Log.Warn("UserInformation.receiveNotification: " + UserInformation.receiveNotification);
        if (UserInformation.receiveNotification)
        {
            NetworkCenter.SetNotification(false);
            UserInformation.receiveNotification = false;
            SetNotiState(false);
        }
        else
        {
            UserInformation.receiveNotification = true;
            SetNotiState(true);
            NetworkCenter.SetNotification(true);
        }
    }
}
