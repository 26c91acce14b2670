/*
 * Positions a scroll thumb along a track. Init sizes the thumb to the track length divided by the
 * list size. SetPosition maps a 0–1 scroll fraction to a height between the track's top and bottom
 * limits.
 */
using UnityEngine;

public class SliderWrapper : MonoBehaviour
{
    private int _targetListSize;

    private Slider _slider;
    private float upLimit;
    private float downLimit;
    private GameObject _bottom;
    private float _bottomLength;

    private float currentPercent;

    public int targetListSize
    {
        get { return _targetListSize; }
        set
        {
            _targetListSize = value;
        }
    }

    private Slider slider
    {
        get
        {
            if (_slider == null)
            {
                _slider = transform.Find("Slider").GetComponent<Slider>();
            }
            return _slider;
        }
    }

    private GameObject bottom
    {
        get
        {
            if (_bottom == null)
            {
                _bottom = transform.Find("Bottom").gameObject;
            }
            return _bottom;
        }
    }

    private float bottomLength
    {
        get
        {
            // Zero marks the length as not yet measured; the length is the track's visible height
            // times its scale.
            if (_bottomLength == 0)
            {
                _bottomLength = bottom.GetComponent<RectMesh>().Part.height * bottom.GetComponent<Rectangle>().Size.y *
                                bottom.transform.localScale.y;
            }
            return _bottomLength;
        }
    }

    public void Init(int listSize)
    {
        Debug.Log("bottomLength:   " + bottomLength + "   list size:   " + listSize);
        slider.Init(bottomLength / listSize);
        // The limits keep the thumb fully on the track; for example, a track of 400 and 4 items
        // give a thumb of 100 and limits of 150 and -150, and percent 0.5 puts the thumb at 0.
        upLimit = bottomLength / 2 - slider.length / 2;
        downLimit = -bottomLength / 2 + slider.length / 2;

        slider.transform.localPosition = new Vector3(0, upLimit - ((upLimit - downLimit) * currentPercent), -1);
    }

    //移动滚动条相关方法。
    public void SetPosition(float percent)
    {
        currentPercent = percent;

        // Clamped to 0–1, where 0 is the top.
        if (percent >= 1)
            currentPercent = 1;

        if (percent <= 0)
            currentPercent = 0;

        slider.transform.localPosition = new Vector3(0, upLimit - ((upLimit - downLimit) * currentPercent), -1);
    }
}
