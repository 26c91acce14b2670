/*
 * Lays the UIContainer children out as a horizontal row of equal ItemSize slots that starts at the
 * left edge of the rectangle bounds. It gives controllers instant and iTween moves of every child,
 * the item nearest an x, and how far the first and last items sit from the bounds. Layout reruns
 * when ItemSize is set or a child is added or removed, and with alignMiddle a row shorter than the
 * view is tweened so its middle sits on Position.x.
 */
using UnityEngine;
using Object = UnityEngine.Object;

[RequireComponent(typeof(UIContainer))]
public class UILandscapeList : BaseMonoBehaviour
{
	public bool alignMiddle;

	private UIContainer _container;

	public float ItemSize
	{
		get { return _itemSize; }
		set
		{
			_itemSize = value;
			Layout();
		}
	}

	public int currItem
	{
		get
		{
			return ClosestItemIndexToXInLocal(0);
		}
	}
		
	[UnityEngine.HideInInspector][UnityEngine.SerializeField]
	private float _itemSize = 10;

	public UIContainer container
	{
		get
		{
			if (_container == null)
			{
				_container = GetComponent<UIContainer>();
				// The hooks are attached only the first time this property is read, so layout
				// follows child changes only after something has touched container.
				_container.delegateOnChildAdded += (GameObject obj) => Layout();
				_container.delegateOnChildRemoved +=
					(GameObject obj) =>
						{
							if(alignMiddle)
							{
								Layout();
								InitialMiddlePosition();
							}
							else
							{
								Layout();
							}
							
						};
			}
			return _container;
		}
	}

	//排版（摆放）
	public void Layout()
    {
        // Item i gets its centre at left edge + (i + 0.5) * ItemSize; a width of 100 and a size of
        // 20 give x = -40, -20, 0, 20, 40.
        Vector2 offset = new Vector2((-rectangle.LossyBounds.width)/2,0); // rect是左下角做技术的，执行完成后变为左中
        for (int i = 0; i < container.Count; i++)
        {
            offset.x += _itemSize/2;

            offset.y = container[i].transform.localPosition.y; // 保留原来高度
			Utils.SetLocalPosition(container[i],offset);
            offset.x += _itemSize/2;
        }

		if(alignMiddle)
		{
			InitialMiddlePosition();
		}
    }

    //移动全部列表元素
    public void MoveChildren(float dx)
    {
        for (int i = 0; i < container.Count; i++)
		{
			Utils.Move(container[i],dx,0);
        }
    }

	//判断列表是否关满格子
	public bool listFull
	{
		get 
		{ 
			// The comparison is strict: five items of 20 in a width of 100 do not count as full.
			if(container.Count * ItemSize > rectangle.Size.x)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	//带缓动效果的移动所有的元素
	/// <summary>
	/// Moves the children by itween.
	/// </summary>
	/// <param name="dx">Dx.</param>
	/// <param name="speed">Speed.</param>
	/// <param name="canOutOfBounds">If set to <c>true</c> can out of bounds.</param>
	public void MoveChildrenByItween(float dx, float speed,bool canOutOfBounds = true)
	{

		if(!canOutOfBounds)
		{
			// Clamps the shift so the first item's left edge stops at xMin or the last item's
			// right edge stops at xMax.
			if(dx + LengthOfFirstItemExceedBounds > 0)
			{
				dx = -LengthOfFirstItemExceedBounds;
			}
			else if(dx + LengthOfLastItemExceedBounds <0)
			{
				dx = -LengthOfLastItemExceedBounds;
			}
				
		}

		for (int i = 0; i < container.Count; i++)
		{
			iTween.MoveBy(container[i],iTween.Hash("speed", speed, "amount", new Vector3(dx,0,0),"easetype",iTween.EaseType.easeOutCubic));
		}
	}

	//离指定的x距离最近的子元素
	public GameObject ClosestItemToXInLocal(float x)
	{
		float dx = x - container[0].transform.localPosition.x + _itemSize / 2.0f;
		// Truncates (x - first x + ItemSize/2) / ItemSize and clamps it to a valid index; with the
		// first item at -40, size 20 and x 0 this gives 50 / 20, so index 2.
		int i = (int)(dx / _itemSize);

		if(i < 0)
		{
			return container[0];
		}
		else if (i > container.Count - 1)
		{
			return container[container.Count - 1];
		}
		return container[i];
	}

	//离指定x最近的子元素索引
	public int ClosestItemIndexToXInLocal(float x)
	{
		float dx = x - container[0].transform.localPosition.x + _itemSize / 2.0f;
		int i = (int)(dx / _itemSize);
		if (i < 0)
		{
			return 0;
		}
		else if (i > container.Count -1 )
		{
			return container.Count - 1;
		}
		return i;
	}
		
	//第一个元素超过边界的距离
	public float LengthOfFirstItemExceedBounds
	{
		get
		{
			float x = container[0].transform.position.x;
			float y = container[container.Count-1].transform.position.x;
			Rect rect = rectangle.LossyBounds;
			// Positive means there is a gap between the left bound and the first item.
			return x - _itemSize/2 - rect.xMin;
		}
	}

	//列表中间元素的偏移量
	public float OffsetOfMiddleItem
	{
		get
		{
			float _offset = 0;

			if(container.Count % 2 == 0)
			{
				// For an even count this is the boundary between the two middle items, for example
				// the left edge of item 2 of 4.
				_offset = container[container.Count / 2].transform.position.x - ItemSize/ 2 - Position.x;
			}
			else
			{
				_offset = container[container.Count / 2].transform.position.x - Position.x;
			}

			return _offset;
		}
	}

	//使列表的元素位于可视列表中间位置
	public void InitialMiddlePosition()
	{
		if(!listFull)
		{
			MoveChildrenByItween(-OffsetOfMiddleItem,1000);
		}
	}

	//判断整个内容是否超过了可视列表
	public bool isContentFillViewPort
	{
		get 
		{
			float x = container[0].transform.position.x;
			float y = container[container.Count-1].transform.position.x;
			Rect rect = rectangle.LossyBounds;
			// Measures the span from the first centre to the last centre plus one slot and
			// compares it with the view width.
			return y - x + _itemSize >= rect.width;
		}
	}

	//整个内容超过最右侧的距离
	public float LengthOfLastItemExceedBounds
	{
		get
		{
			float x = container[0].transform.position.x;
			float y = container[container.Count-1].transform.position.x;
			Rect rect = rectangle.LossyBounds;
			// Negative means there is a gap between the last item and the right bound.
			return y + _itemSize/2 - rect.xMax;
        }
	}
}
