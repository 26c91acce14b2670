/*
 * Turns vertical drags into scrolling of a UIPortraitList. Every shift goes through the private
 * MoveChildren, which also reports list.progress to delegateOnProgressChange. Drags are ignored
 * unless the content fills the view, and they are damped past an end. On release the row glides
 * back in BackMove or coasts in AutoMove, both driven by Update; when canOutOfBounds is set it
 * stays where it was left instead.
 */
using UnityEngine;

[AddComponentMenu("2D/UI/PortraitList")]
[RequireComponent(typeof(UIPortraitList), typeof(TouchableObject))]
public class UIPortraitListDefaultController : BaseMonoBehaviour
{	
	public int moveSpeed = 50;

	public event System.Action<TouchWrapper> delegateOnMoveStart;

    public event System.Action<float> delegateOnProgressChange;

	private enum Status
	{
		Stop,
		UnderControl,
		AutoMove,
		BackMove,
	}

	private float _movingV;
	private bool _moved;
	private UIPortraitListDefaultController.Status _status;

	private UIPortraitList _list;

	public UIPortraitList list { get  {
			if (_list == null)
			{
				_list = GetComponent<UIPortraitList>();
			}
			return _list;
		} }
	public UIContainer container { get { return list.container; } }

    void Awake()
	{
		InitDownEvent();
		InitMoveEvent();
		InitUpEvent();
	}

	private void InitDownEvent()
	{
		touchableObject.SetDownEvent(() =>
		{
			_movingV = 0;
			_status = UIPortraitListDefaultController.Status.Stop;
			
			return false;
		});
	}

    private void MoveChildren(float dy)
    {
        list.MoveChildren(dy);
        if (delegateOnProgressChange != null)
        {
            delegateOnProgressChange(list.progress);
        }
    }

	private void InitMoveEvent()
	{
		touchableObject.SetMoveEvent((TouchWrapper wrapper) =>
		{
			// Content that is shorter than the view never scrolls.
			if(!list.isContentFillViewPort)
			{
				return;
			}

			if(_status == Status.Stop)
			{
				// While stopped, delegateOnMoveStart fires on the first move more than 5 units
				// from the touch point.
				if(Mathf.Abs(wrapper.position.y - wrapper.downPosition.y) > 5)
				{
					_status = Status.UnderControl;
					if(delegateOnMoveStart != null)
					{
						delegateOnMoveStart(wrapper);
					}
				}
			}
			_movingV = (_movingV + wrapper.deltaPosition.y)/2;

			if(list.LengthOfFirstItemExceedBounds >= 0 && list.LengthOfLastItemExceedBounds <= 0)
			{
                MoveChildren(wrapper.deltaPosition.y);
			}
			else
			{
				if(list.LengthOfFirstItemExceedBounds < 0)
				{
					// Past an end the finger movement is damped; an overhang of 40 divides it by
					// 4.
					MoveChildren(wrapper.deltaPosition.y / (2 + Mathf.Abs(list.LengthOfFirstItemExceedBounds) / 20));
				}
				
				if(list.LengthOfLastItemExceedBounds > 0)
				{
					MoveChildren(wrapper.deltaPosition.y / (2 + Mathf.Abs(list.LengthOfLastItemExceedBounds) / 20));
				}
			}
		});
	}

	private void InitUpEvent()
	{
		touchableObject.SetUpEvent(() =>
		{
			if(!list.isContentFillViewPort || list.canOutOfBounds)
			{
				return;
			}


            float excessOfFirst = list.LengthOfFirstItemExceedBounds;
            bool isContentFillViewPort = list.isContentFillViewPort;

            if (!isContentFillViewPort || excessOfFirst < 0)
            {
                // The glide speed is five times the gap and points back inside; a top gap of -30
                // gives 150 upward.
                _movingV = -excessOfFirst * 5;
                _status = UIPortraitListDefaultController.Status.BackMove;
            }
            else if ((excessOfFirst = list.LengthOfLastItemExceedBounds) > 0)
            {
                _movingV = -excessOfFirst * 5;
                _status = UIPortraitListDefaultController.Status.BackMove;
            }
            else
            {
                // The averaged delta times 50 becomes the coasting speed.
                _movingV *= 50;
                _status = UIPortraitListDefaultController.Status.AutoMove;
            }

		});
	}

	private void OnBackMove()
	{
        // The step is taken before the check, so the overshoot of the final frame is moved back
        // exactly and the row ends on the bound.
        MoveChildren(_movingV * Time.deltaTime);

		if(_movingV > 0)
		{
			float _excess = list.LengthOfFirstItemExceedBounds;
			
			if(_excess >= 0)
			{
                MoveChildren(-_excess);
				_status = Status.Stop;
			}
		}
		else if(_movingV < 0)
		{
			float _excess = list.LengthOfLastItemExceedBounds;
			
			if(_excess <= 0)
			{
                MoveChildren(-_excess);
				_status = Status.Stop;
			}			
		}
	}


	private void OnAutoMove()
	{
		// Speed decays by 2 * |v| * deltaTime per frame, so 1000 at deltaTime 0.02 falls to 960;
		// it is cut to zero when the step would cross zero.
		float acceleration = Time.deltaTime * Mathf.Abs(_movingV) * 2;
        MoveChildren(_movingV * Time.deltaTime);
        if (_movingV > 0)
        {
            _movingV = (_movingV - acceleration < 0) ? 0 : (_movingV - acceleration);
        }
        else if (_movingV < 0)
        {
            _movingV = (_movingV + acceleration > 0) ? 0 : (_movingV + acceleration);
        }
        if (container.Count > 0)
        {
            float excessOfFirst = list.LengthOfFirstItemExceedBounds;
            float excessOfLast = list.LengthOfLastItemExceedBounds;

            // An overshooting end is pulled back instantly, and coasting ends.
            if (excessOfFirst < 0 || list.isContentFillViewPort == false)
            {
                MoveChildren(-excessOfFirst);
                _status = Status.Stop;
            }
            else if (excessOfLast > 0)
            {
                MoveChildren(-excessOfLast);
                _status = Status.Stop;
            }
        }
       
        if (_movingV == 0)
        {
            _status = Status.Stop;
        }
	}

	// Update is called once per frame
	void Update () 
	{
		switch(_status)
		{
			case Status.AutoMove:
				OnAutoMove();
				break;
			case Status.BackMove:
				OnBackMove();
                break;
            default:
                break;
		}
	}
}
