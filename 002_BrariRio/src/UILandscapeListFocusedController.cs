/*
 * Scrolls a UILandscapeList so that one item comes to rest at local x 0, the focus point. Drags
 * move the row freely. On release the row either coasts in Moving with a constant deceleration of
 * 200 per second, or goes straight to Focused. Focused picks the item nearest 0, reports its index
 * through delegateOnItemFocused and starts Rebound, which carries that item exactly onto 0.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UILandscapeList),typeof(TouchableObject))]
public class UILandscapeListFocusedController : BaseMonoBehaviour 
{
	private UILandscapeList _list;

	private float _movingV;

	public enum Status
	{
		Focused,
		Moving,
		Rebound,
		UnderControl,
	}

	private Status _status;

	private float minVelocity = 200;

	public event Action<int> delegateOnItemFocused; 
	public event System.Action<TouchWrapper> delegateOnMoveStart;

	private bool _moved;
	private float _reboundDistance;
    void Awake ()
    {
		InitDownEvent();
		InitMoveEvent();
		InitUpEvent();
	}

	public UILandscapeList list { get  {
			if (_list == null)
			{
				_list = GetComponent<UILandscapeList>();
			}
			return _list;
		} }
	public UIContainer container { get { return list.container; } }

	private void InitDownEvent()
	{
		touchableObject.SetDownEvent(() => 
			{
				_movingV = 0;

				_status = Status.UnderControl;
				
				_moved = false;
				return false;
			});
	}

	private void InitMoveEvent()
	{
		touchableObject.SetMoveEvent((TouchWrapper wrapper) => 
			{
				if(!_moved)
				{
					if(Mathf.Abs(wrapper.position.x - wrapper.downPosition.x) > 5)
					{
						if(delegateOnMoveStart != null)
						{
							delegateOnMoveStart(wrapper);
						}

						_moved = true;

					}
				}

				list.MoveChildren(wrapper.deltaPosition.x);
				_movingV = (_movingV + wrapper.deltaPosition.x) /2;
			});
	}

	private float distanceOfFirstItemToFocusedPosition
	{
		get
		{
			return container[0].transform.localPosition.x;
		}
	}

	private float distanceOfLastItemToFocusedPosition
	{
		get
		{
			return container[container.Count -1].transform.localPosition.x;
		}
	}
		
	private void InitUpEvent()
	{
		touchableObject.SetUpEvent(()=>
			{
				// Turns the averaged per-event delta into a speed; an average of 10 gives 300,
				// which is above minVelocity, so the row coasts.
				_movingV *= 30;
				if(distanceOfFirstItemToFocusedPosition > 0)
				{
					// When an end has passed the focus point, the speed is aimed back at ten times
					// that distance before focusing.
					_movingV = - distanceOfFirstItemToFocusedPosition * 10;
					Focused();
				}
				else if(distanceOfLastItemToFocusedPosition < 0)
				{
					_movingV = - distanceOfLastItemToFocusedPosition * 10;
					Focused();
				}
				else if(Mathf.Abs(_movingV) < minVelocity)
				{
					Focused();
				}
				else
				{
					_status = Status.Moving;
				}
		});
	}

	private void Focused()
	{
		int pos = list.ClosestItemIndexToXInLocal(0.0f);
		GameObject item = list.container[pos];
		_reboundDistance = -item.transform.localPosition.x;
		_status = Status.Rebound;
		// Forces a speed of at least minVelocity toward the item, and also reverses a speed that
		// points away from it.
		if(_reboundDistance > 0 && _movingV < minVelocity)
		{
			_movingV = minVelocity;
		}
		else if(_reboundDistance < 0 && _movingV > - minVelocity)
		{
			_movingV = -minVelocity;
		}
		if(delegateOnItemFocused != null)
		{
			delegateOnItemFocused(pos);
		}
	}

	public void LocateTo(int itemIndex)
	{
        // Shifts every item by minus the chosen item's local x, which puts that item on the focus
        // point at once.
        float distance = -container[itemIndex].transform.localPosition.x;
		list.MoveChildren(distance);
	}

	private void OnReboundUpdate()
	{
		// The product turns negative when this frame's step would pass the target, and then only
		// the remaining distance is moved; with distance 10, speed 200 and deltaTime 0.1 the step
		// would be 20, so only 10 is moved.
		if((_reboundDistance - Time.deltaTime * _movingV) * _reboundDistance < 0)
		{
			list.MoveChildren(_reboundDistance);
			_status = Status.Focused;
		}
		else
		{
			list.MoveChildren(Time.deltaTime * _movingV); 
			_reboundDistance -= Time.deltaTime * _movingV;
		}
	}

	private void OnMovingUpdate()
	{
		// Deceleration is constant: a speed of 600 drops to minVelocity 200 after two seconds, and
		// then Focused takes over.
		float accelartion = - 200 * Mathf.Sign(_movingV);
		list.MoveChildren(_movingV * Time.deltaTime);
		_movingV = _movingV + accelartion * Time.deltaTime;

		if(Mathf.Abs(_movingV) < minVelocity || (container[0].transform.localPosition.x > 0 || container[container.Count - 1].transform.localPosition.x < 0))
		{
			Focused();
		}
	}

	// Update is called once per frame
	void Update () 
	{
        switch (_status)
        {
            case Status.Moving:
                OnMovingUpdate();
                break;

            case Status.Rebound:
                OnReboundUpdate();
                break;

            default:
                break;
        }
	}
}
