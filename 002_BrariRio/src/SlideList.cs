/*
 * Turns horizontal or vertical drags on a TouchableObject into paged scrolling of listWrapper,
 * with pages size units apart. The touch-down event records the page in view, each move event
 * works out the target page from the drag distance since touch-down, and the wrapper is then
 * tweened to that page. Initial must be called with the real page count, because the count stays
 * at 2 until then.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(TouchableObject))]
public class SlideList : MonoBehaviour {
	public GameObject    listWrapper;
	public bool directionX   = true;
	public bool directionY   = false;
	public bool isFixed      = true;
	public int size          = 930;
	public int minDelta      = 100;

	private TouchableObject _touchobj;
	private int _itemCount = 2;
	private int _currentIndex;
	private int _lastIndex;

	public Action<int> delegateOnChange;

	void Awake(){
		_touchobj = GetComponent<TouchableObject>();
		_touchobj.SetDownEvent((TouchWrapper wrapper)=>{
			_lastIndex = _currentIndex;
		});
		_touchobj.SetMoveEvent((TouchWrapper wrapper)=>{
			if(directionX){
				float delta = wrapper.position.x - wrapper.downPosition.x;
				if(Mathf.Abs(delta)>minDelta){
					// Page steps are whole numbers: delta is cast to int before the division, so
					// with minDelta 100 a drag of 450 gives 450/200 = 2 pages. A drag of 150 gives
					// 0, which is then raised to one page in the direction of the drag.
					int index = (int)delta/(minDelta*2);
					if(index == 0){
						if(delta>0){
							index = 1;
						}
						else{
							index = -1;
						}
					}
					// Dragging right moves to earlier pages. The result is measured from the page
					// at touch-down, so repeated move events in one drag don't add up, and it is
					// clamped to the range 0 to _itemCount - 1.
					_currentIndex = _lastIndex-index;
					if(_currentIndex<0){
						_currentIndex = 0;
					}
					else if(_currentIndex>_itemCount-1){
						_currentIndex = _itemCount-1;
					}
					iTween.MoveTo(listWrapper,iTween.Hash("time",0.5f,
					                                      "position",new Vector3(-_currentIndex*size , 0 ,listWrapper.transform.position.z),
					                                      "easetype",iTween.EaseType.easeOutCubic));
					// This fires on every move event past the threshold, so a listener can receive
					// the same index many times during one drag.
					if(delegateOnChange != null){
						delegateOnChange(_currentIndex);
					}
				}
			}
			if(directionY){
				float delta = wrapper.position.y - wrapper.downPosition.y;
				// The vertical branch uses a fixed threshold of 100 instead of minDelta.
				if(Mathf.Abs(delta)>100f){
					int index = (int)delta/(minDelta*2);
					if(index == 0){ index = delta>0 ? 1 : -1; }
					_currentIndex = _lastIndex-index;
					if(_currentIndex<0){
						_currentIndex = 0;
					}
					else if(_currentIndex>_itemCount-1){
						_currentIndex = _itemCount-1;
					}
					iTween.MoveTo(listWrapper,iTween.Hash("time",0.5f,
					                                    "position",new Vector3(0, -_currentIndex*size ,listWrapper.transform.position.z),
					                                    "easetype",iTween.EaseType.easeOutCubic));
					if(delegateOnChange != null){
						delegateOnChange(_currentIndex);
					}
				}
			}
		});
		_touchobj.SetUpEvent((TouchWrapper wrapper)=>{
		});
	}
	/// <summary>
	/// Moves the wrapper only along x, whatever the direction flags are set to.
	/// </summary>
	public void Initial(int itemCount,int currentIndex){
		_itemCount = itemCount;
		_currentIndex = currentIndex;
		iTween.MoveTo(listWrapper,iTween.Hash("time",0.5f,
		                                      "position",new Vector3( -_currentIndex*size , 0 ,listWrapper.transform.position.z),
		                                      "easetype",iTween.EaseType.easeOutCubic));
	}
}
