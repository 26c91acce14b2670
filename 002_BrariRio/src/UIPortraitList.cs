/*
 * The vertical counterpart of the landscape list. It stacks the UIContainer children downward from
 * the top of the rectangle bounds in ItemSize slots, and re-lays them out whenever ItemSize is set
 * or a child is added or removed. It also measures how far the top and bottom items overhang the
 * bounds; an empty container reports zero overhang and does not fill the view.
 */
using UnityEngine;

[RequireComponent(typeof(UIContainer))]
public class UIPortraitList : BaseMonoBehaviour 
{
	public bool canOutOfBounds;

	private UIContainer _container;

	[UnityEngine.HideInInspector][SerializeField]
	private float _itemSize = 10;

	public float ItemSize
	{
		get { return _itemSize; }
		set
		{
			_itemSize = value;
			Layout();
		}
	}

	public UIContainer container
	{
		get 
		{
			if(_container == null)
			{
                _container = GetComponent<UIContainer>();
				_container.delegateOnChildAdded += (GameObject obj) => 
					{
						Layout();
					};
				_container.delegateOnChildRemoved += (GameObject obj) =>
					{
						Layout();
					};
			}
			return _container;
		}
	}

    public void Layout()
    {
		// Centres fall at top - (i + 0.5) * ItemSize, with x reset to 0; a height of 100 and a
		// size of 20 give y = 40, 20, 0, -20, -40.
		Vector2 offset = new Vector2(0, rectangle.LossyBounds.height / 2);
        for (int i = 0; i < container.Count; i++)
        {
			offset.y -= _itemSize / 2;
			Utils.SetLocalPosition(container[i],offset);
			offset.y -= _itemSize / 2;
        }
    }

    public void MoveChildren(float dy)
    {
        for (int i = 0; i < container.Count; i++)
        {
            Utils.Move(container[i], 0, dy);
        }
    }

	public void MoveChildrenByItween(float dy, float speed)
	{

		if(!canOutOfBounds)
		{
			// Unless canOutOfBounds is set, clamps the shift so the top edge stops at yMax or the
			// bottom edge stops at yMin.
			if(dy + LengthOfFirstItemExceedBounds < 0)
			{
				dy = -LengthOfFirstItemExceedBounds;
			}
			else if(dy + LengthOfLastItemExceedBounds > 0)
			{
				dy = -LengthOfLastItemExceedBounds;
			}
		}

		for (int i = 0; i < container.Count; i++)
		{
			iTween.Stop(container[i]);
			iTween.MoveBy(container[i],iTween.Hash("speed", speed, "amount", new Vector3(0,dy,0),"easetype",iTween.EaseType.easeOutCubic));
		}
	}

    public float LengthOfFirstItemExceedBounds
    {
        get
        {
			if(container.Count == 0)
			{
				return 0;
			}

            float y = container[0].transform.position.y;
			float bottom = container[container.Count-1].transform.position.y;
			Rect rect = rectangle.LossyBounds;
			// Negative means there is a gap between the top bound and the first item.
			return y + _itemSize/2 - rect.yMax;
        }
    }

	public bool isContentFillViewPort
	{
		get 
		{
			if(container.Count == 0)
			{
				return false;
			}

			float top = container[0].transform.position.y;
			float bottom = container[container.Count-1].transform.position.y;
			Rect rect = rectangle.LossyBounds;
			return top - bottom + _itemSize >= rect.height;
		}
	}

	public float LengthOfLastItemExceedBounds
	{
		get
		{
			if(container.Count == 0)
			{
				return 0;
			}

			float top = container[0].transform.position.y;
			float bottom = container[container.Count-1].transform.position.y;
			Rect rect = rectangle.LossyBounds;
			// Positive means there is a gap between the last item and the bottom bound.
			return bottom - _itemSize/2 - rect.yMin;
        }
	}
    
    /**
    * 当前列表的滚动进度
    * 0 - 1.0
    */
    public float progress
    {
        get{
            if( false == isContentFillViewPort)
                return 0.0f;
            float distance = 0.0f;
            //的作用是，在列表删除某个元素的时候，过度效果能好一点
            if((distance = LengthOfFirstItemExceedBounds)<0)
            {
                return 0.0f;
            }
            float top = container[0].transform.position.y;
            float bottom = container[container.Count - 1].transform.position.y;
            // Divides the scrolled distance by the scrollable range: content 200 tall in a
            // 100-high view, scrolled by 50, gives 0.5, and the result is clamped to 0..1.
            float res = distance/(top-bottom+_itemSize - container.rectangle.Size.y);

            if (res > 1.0f)
                res = 1.0f;

            if (res < 0.0f)
                res = 0.0f;

            return res;

        }
    }
}
