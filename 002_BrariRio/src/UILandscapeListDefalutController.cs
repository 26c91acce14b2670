/*
 * Turns touch drags into horizontal scrolling of a UILandscapeList. The move handler drags the row
 * directly and damps it when an end overhangs. The up handler either tweens the row back inside,
 * or sets _movingV and a status that Update plays out each frame. BackMove glides until an end
 * reaches its bound. AutoMove decays the inertia and, with needFix, hands off to OnFixMove to snap
 * an item into place once the speed falls to speedAcc.
 */
using UnityEngine;

[RequireComponent(typeof(UILandscapeList))]
public class UILandscapeListDefalutController : BaseMonoBehaviour 
{
	private enum Status
	{
		Stop,
		UnderControl,
		AutoMove,
		BackMove,
		FixedMove,
	}

    public int moveSpeed = 50;

    public int speedAcc = 500;//加速度

	public bool needFix = true;

	public event System.Action<TouchWrapper> delegateOnMoveStart;

    private float _movingV;

	private bool _moved;

	private Status _status;

	private UILandscapeList _list;

    public UILandscapeList list { get  {
	        if (_list == null)
	        {
                _list = GetComponent<UILandscapeList>();
	        }
	        return _list;
	    } }
    public UIContainer container { get { return list.container; } }

    void Awake ()
    {
		InitDownEvent ();
		InitMoveEvent ();
		InitUpEvent ();
		if (list.alignMiddle)
		{
			list.InitialMiddlePosition();
		}
	}

	private void InitDownEvent()
	{
		touchableObject.SetDownEvent(() => 
			{
				// A new touch halts any inertia or glide that is in progress.
				_movingV = 0;
				_status = Status.Stop;
				return false;
			});
	}

	private void InitMoveEvent()
	{
		touchableObject.SetMoveEvent((TouchWrapper wrapper) =>
			{
				//当处于归位动作的时候，中途按手指会导致闪烁，所以处于这种情况时不允许move
				if(needFix)
				{
					// The 1-unit tolerance lets drags through again once a snap back has brought
					// both ends close to their bounds.
					if(list.LengthOfLastItemExceedBounds < -1 || list.LengthOfFirstItemExceedBounds > 1)
					{
						return;
					}
				}

				if(_status == Status.Stop)
				{
					// While stopped, delegateOnMoveStart fires on the first move more than 5 units
					// from the touch point.
					if(Mathf.Abs(wrapper.position.x - wrapper.downPosition.x) > 5)
					{
						_status = Status.UnderControl;
						if(delegateOnMoveStart != null)
						{
							delegateOnMoveStart(wrapper);
						}
					}
				}
				// Keeps a running average of the drag deltas: starting from 0, two moves of 10
				// give 5 and then 7.5.
				_movingV = (_movingV + wrapper.deltaPosition.x)/2;

				if(list.LengthOfFirstItemExceedBounds <= 0 && list.LengthOfLastItemExceedBounds >= 0)
				{
					list.MoveChildren(wrapper.deltaPosition.x);
				}
				else
				{
					if(list.LengthOfFirstItemExceedBounds > 0)
					{
						// Past an end the drag is divided by 2 + overhang/20, so at an overhang of
						// 40 the row follows a quarter of the finger movement.
						list.MoveChildren(wrapper.deltaPosition.x / (2 + Mathf.Abs(list.LengthOfFirstItemExceedBounds) / 20));
					}
	
					if(list.LengthOfLastItemExceedBounds < 0)
					{
						list.MoveChildren(wrapper.deltaPosition.x / (2 + Mathf.Abs(list.LengthOfLastItemExceedBounds) / 20));
					}
				}
			});
	}


	/// <summary>
	/// Divisor used in OnFixMove: with ItemSize 100 and fixUnitSize 5, the snap distance is taken
	/// modulo 20.
	/// </summary>
	private int fixUnitSize = 1;//坐标取整的单位范围,例如其值为5时，坐标一定变为5的倍数

	public void SetFixItemSize(int size)
	{
		fixUnitSize = size;
	}
		
	private void InitUpEvent()
	{
		touchableObject.SetUpEvent(() =>
			{
				if(!list.listFull && list.alignMiddle)
				{
					_status = Status.Stop;
					list.MoveChildrenByItween(-list.OffsetOfMiddleItem,moveSpeed);
                    return;
				}

				if(list.LengthOfFirstItemExceedBounds > 0)
				{
					_status = Status.Stop;
					list.MoveChildrenByItween(-list.LengthOfFirstItemExceedBounds,moveSpeed);
				}
				else if(list.LengthOfLastItemExceedBounds < 0 && list.container.GetComponent<Rectangle>().Size.x < list.ItemSize*list.container.Count)
				{
					_status = Status.Stop;
					list.MoveChildrenByItween(-list.LengthOfLastItemExceedBounds,moveSpeed);
				}
				else
				{
					float excessOfFirst = list.LengthOfFirstItemExceedBounds;
					bool isContentFillViewPort = list.isContentFillViewPort;

					if(!isContentFillViewPort)
                    {					
						_movingV = - excessOfFirst * 5 / 2;
                        _status = Status.BackMove;  
                    }
                    else if((excessOfFirst = list.LengthOfLastItemExceedBounds) < 0)
                    {
						_movingV = -excessOfFirst * 5 / 2;
                        _status = Status.BackMove;  
                    }
                    else
                    {
                        // moveSpeed / 2 is integer division, so the default of 50 turns the
                        // averaged delta into a speed 25 times larger.
                        _movingV *= (moveSpeed / 2);
                        _status = Status.AutoMove;
                    }
				}
			});
	}

	private void OnBackMove()
	{
		// When moving left, or when the content is narrower than the view, this waits until the
		// first item's gap reaches zero or below, then tweens away the remainder and stops.
		if(_movingV < 0 || !list.isContentFillViewPort)
		{
			float _excess = list.LengthOfFirstItemExceedBounds;
			
			if(_excess <= 0)
			{
				list.MoveChildrenByItween(-_excess,moveSpeed);
				_status = Status.Stop;
			}
		}
		else if(_movingV > 0)
		{
			float _excess = list.LengthOfLastItemExceedBounds;
			
			if(_excess >= 0)
			{
				list.MoveChildrenByItween(-_excess,moveSpeed);
				_status = Status.Stop;
			}			
		}

		if(_status != Status.Stop)
		{
			list.MoveChildren(_movingV * Time.deltaTime);
		}
	}

	void OnAutoMove ()
	{
		// Speed decays by 2 * |v| * deltaTime each frame, so 1000 at deltaTime 0.02 becomes 960;
		// positive speeds that would fall below 1 are cut to zero.
		float acceleration = Time.deltaTime * Mathf.Abs(_movingV) * 2;
		list.MoveChildren(_movingV * Time.deltaTime);
        if (_movingV > 0)
        {
            _movingV = (_movingV - acceleration < 1) ? 0 : (_movingV - acceleration);
        }
        else if (_movingV < 0)
        {
            _movingV = (_movingV + acceleration > 0) ? 0 : (_movingV + acceleration);
        }
        if (container.Count > 0)
        {
            float excessOfFirst = list.LengthOfFirstItemExceedBounds;
            float excessOfLast = list.LengthOfLastItemExceedBounds;

            // An end that overshoots is pulled back at once with an instant move rather than a
            // tween, and the inertia ends.
            if (excessOfFirst >= 0 || !list.isContentFillViewPort)
            {
                list.MoveChildren(-excessOfFirst);
                _status = Status.Stop;
            }
            else if (excessOfLast < 0)
            {
                list.MoveChildren(-excessOfLast);
                _status = Status.Stop;
            }
        }
       
        if (_movingV == 0)
        {
            _status = Status.Stop;
        }

		if(needFix)
		{
			// speedAcc serves both as the speed below which snapping starts and as the tween speed
			// of the snap.
			if(Mathf.Abs(_movingV) <= speedAcc)
			{
                _status = Status.Stop;
				OnFixMove();
			}
		}
	}

	private void OnFixMove()
	{
		// The target is the centre of the leftmost slot of the view: Position.x - width/2 +
		// ItemSize/2.
		float _closestToCenterLine = Position.x - rectangle.LossyBounds.width/2 + list.ItemSize/2;
		GameObject _closestObject = list.ClosestItemToXInLocal(_closestToCenterLine);
		float _delatMove = _closestToCenterLine - _closestObject.transform.position.x;

		if(_movingV > 0)
		{
			// When the nearest item lies more than 15 units against the direction of travel, the
			// snap goes on to the next slot instead; with ItemSize 100, a distance of -30 becomes
			// 70.
			if(_delatMove < -15)
			{
				_delatMove = _list.ItemSize + _delatMove;
			}

		}
		else
		{
			if(_delatMove > 15)
			{
				_delatMove = _delatMove - _list.ItemSize;
			}
		}
			
		_delatMove = _delatMove % (int)(_list.ItemSize / fixUnitSize); 
		// Passing canOutOfBounds false keeps the snap from pulling an end away from its bound.
		list.MoveChildrenByItween(_delatMove,speedAcc,false);
    }

	// Update is called once per frame
	void Update () 
	{
		// Stop and UnderControl need no per-frame work.
		switch(_status)
		{
			case Status.AutoMove:
				OnAutoMove();
				break;
			case Status.BackMove:
				OnBackMove();
				break;
			case Status.FixedMove:
				OnFixMove();
				break;

		}
	}
}
