/// <summary>
/// Float stat that remembers its starting value: value can be set or scaled, and Reset restores
/// initialValue. Scaling compounds, so 10 scaled by 2 twice gives 40 until Reset.
/// </summary>
public class PropertyValue
{
    private float _initialValue;
    private float _value;

    public PropertyValue(float value)
    {
        _initialValue = value;
        _value        = value;
    }

    public void Reset()
    {
        _value = _initialValue;
    }

    public float value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }

    public float initialValue
    {
        get
        {
            return _initialValue;
        }
        set
        {
            _initialValue = value;
        }
    }

    public void SetValueByMultiple(float multiple)
    {
        _value = _value * multiple;
    }
}
