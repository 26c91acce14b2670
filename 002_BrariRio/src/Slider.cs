/*
 * Sizes a three-part scroll thumb to a given length: the middle piece is stretched and the end
 * caps are placed near each end.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{
    private GameObject _up;
    private GameObject _middle;
    private GameObject _down;
    private float _length;

    private GameObject up
    {
        get
        {
            if (_up == null)
            {
                _up = transform.Find("up").gameObject;
            }
            return _up;
        }
    }

    private GameObject middle
    {
        get
        {
            if (_middle == null)
            {
                _middle = transform.Find("middle").gameObject;
            }
            return _middle;
        }
    }

    public float length
    {
        get { return _length; }
    }

    private GameObject down
    {
        get
        {
            if (_down == null)
            {
                _down = transform.Find("down").gameObject;
            }
            return _down;
        }
    }

    public void Init(float length)
    {
        _length = length;

        float gap = 12;
        // Stretches the middle to cover length minus a 12-unit gap; for example, length 100 with a
        // visible middle height of 44 gives scale 2.
        float scale = (length - gap)/
                      (middle.GetComponent<Rectangle>().Size.y*middle.GetComponent<RectMesh>().Part.height);

        middle.transform.localScale = new Vector3(1, scale, 1);
        middle.transform.localPosition = Vector3.zero;
        // Caps sit 4 units inside each end; for length 100, at y = 46 and y = -46.
        up.transform.localPosition = new Vector3(0, length/2 - 4, 0);
        down.transform.localPosition = new Vector3(0, -(length/2 - 4), 0);
    }
}
