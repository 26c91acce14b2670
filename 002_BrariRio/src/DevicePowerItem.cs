/*
 * Shows one device property row: icon, name, current value, an optional increase, and two bars
 * scaled against a maximum. Init chooses the icon and name by property index and records whether
 * the increase may be shown. DevicePropertyInfo then runs RefreshInfo as a coroutine. It sets the
 * bar scales at once, animates the number toward currValue, and finally writes the exact texts and
 * scales. Tapping the icon opens the property description in TextWindow.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class DevicePowerItem : MonoBehaviour
{
    private DeviceProperty _property;
    public List<TextureRegion> iconTextures;
    public Sprite icon;
    public NativeTextSprite name;
    public NativeTextSprite currentValue;
    public NativeTextSprite addValue;
    public GameObject currBar;
    public GameObject addBar;

    /// <summary>
    /// Fixed by Init; it decides whether the increase bar and text may ever appear.
    /// </summary>
    private bool _addShow = true;

    private void Awake() {
        icon.touchableObject.SetClickEvent(obj => {
            // Counts as a tap only if the pointer moved under 30 units. The Max_HP popup is
            // shifted 40 units down.
            if (Vector2.Distance(obj.downPosition, obj.position) < 30)
            {
                Vector2 pos = new Vector2(0, 0);
                if (_property == DeviceProperty.Max_HP) {
                    pos = new Vector2(0, -40);
                }
                TextWindow.instance.Show(icon.Position + pos, StaticData.textSettings.DEVICES_PROPERTY_DES[(int)_property], false);
            }
        });
    }

    public void Init(DeviceProperty pro,bool isAddShow)
    {
        _property = pro;
        icon.SetImageRegion(iconTextures[(int)pro]);
        name.text = StaticData.textSettings.GUN_PRO_ARRAY[(int)_property];
        _addShow = isAddShow;
        SetAddProState(isAddShow);

    }
    void SetAddProState(bool isShowAdd)
    {
        addBar.SetActive(isShowAdd);
        addValue.gameObject.SetActive(isShowAdd);
    }
    public IEnumerator RefreshInfo(float currValue, float nextValue,float maxValue)
    {

        // A zero current value hides the whole row and ends the coroutine.
        if (currValue == 0)
        {
            gameObject.SetActive(false);
            yield break;
        }
        gameObject.SetActive(true);
        var addAmount = nextValue - currValue;
        if (maxValue != 0)
        {
            gameObject.SetActive(true);
            // Bars are fractions of maxValue, so 20 of 50 gives a scale of 0.4. A zero maximum
            // sets both bars to 0 instead of dividing by it.
            currBar.transform.localScale = new Vector3(currValue/maxValue, 1, 1);
            addBar.transform.localScale = new Vector3(nextValue/maxValue, 1, 1);
        }
        else
        {
            currBar.transform.localScale = new Vector3(0,1,1);
            addBar.transform.localScale = new Vector3(0,1,1);
        }

        if (nextValue == currValue)
        {
            SetAddProState(false);
        }
        else if (_addShow)
        {
            SetAddProState(true);
        }

        // Stops number animations this row started earlier, so two animations don't write the same
        // text.
        StopAllCoroutines();
        addValue.gameObject.SetActive(false);
        yield return StartCoroutine(AnimationForCoroutine.NumberChangeAnimation(currentValue, currValue, 0.6f, obj => {
            // Values of 10 and up are truncated to integers (12.7 shows "12"); smaller values get
            // two decimals (3.456 shows "3.46"). The animated bar is capped at full.
            if (obj >= 10) {
                currentValue.text = string.Empty + (int)obj;
            }
            else if (currValue == 0) {
                currentValue.text = string.Empty + 0;
            }
            else {
                currentValue.text = string.Empty + obj.ToString("0.00");
            }
            if (maxValue != 0) {
                if (obj/maxValue > 1) {
                    obj = maxValue;
                }
                currBar.transform.localScale = new Vector3(obj / maxValue, 1, 1);
            }
        }));

        // Waits one frame after the animation before writing the exact final values.
        yield return 0;

        if (currValue >= 10) {
            currentValue.text = string.Empty + (int)currValue;
        }
        else if (currValue == 0) {
            currentValue.text = string.Empty + 0;
        }
        else {
            currentValue.text = string.Empty + currValue.ToString("0.00");
        }
        addValue.gameObject.SetActive( _addShow );
        // The increase shows as "+int" from 10 up, "+0.00" when positive, is hidden at zero, and
        // shows with its own minus sign when negative.
        if (addAmount >= 10) {
            addValue.text = "+" + (int)addAmount;
        }
        else if (addAmount > 0) {
            addValue.text = "+" + addAmount.ToString("0.00");
        }
        else if (addAmount == 0)
        {
            addValue.gameObject.SetActive(false);
        }
        else {
            addValue.text = addAmount.ToString("0.00");
        }
        if (maxValue != 0)
        {
            currBar.transform.localScale = new Vector3(currValue/maxValue, 1, 1);
            addBar.transform.localScale = new Vector3(nextValue/maxValue, 1, 1);
        }
        else
        {
            currBar.transform.localScale = new Vector3(0, 1, 1);
            addBar.transform.localScale = new Vector3(0, 1, 1);
        }
        



    }
}
