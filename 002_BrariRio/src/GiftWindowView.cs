/*
 * Shows pending gifts as a row of GiftItemView clones and credits them one at a time or all at
 * once. GetInstance builds one window from a prefab and keeps it inactive until Show. InitialGifts
 * stores the list it is given, not a copy, so each removal or Clear also empties
 * NoticeAndActivityData.giftList, which the home mail icon polls. Claim-all credits every gift,
 * plays one reward per gift, tells the server, then clears both lists. _claimingAll blocks other
 * claims meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.lantevan.shop;

public class GiftWindowView:MonoBehaviour
{
	public GameObject prefabGift;
	public UIContainer giftList;
	public TouchableObject claimAllBt;
	public NativeTextSprite noTips;
	 
	private List<GiftItem> _giftItems;
	private List<GiftItemView>_giftItemsView;
	private bool _claimingAll;

	private static GiftWindowView _instance;
	/// <summary>
	/// Builds the window on the first call and deactivates it, so it stays hidden until Show.
	/// </summary>
	public static GiftWindowView GetInstance()
	{
		if(_instance==null){
			_instance=((GameObject)GameObject.Instantiate(PrefabAssetManager.Load("Local/CommonUI/GiftWindow",typeof(GameObject)))).GetComponent<GiftWindowView>();
			_instance.gameObject.SetActive(false);
		}
		return _instance;
	}
		
	public void Show()
	{
		HomeUIController.homeState=UIViewState.Email;
		gameObject.SetActive(true);
		StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(transform,0.5f));
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private void Awake()
	{
		transform.position=new Vector3(0,0,-200);
		transform.Find("TitleBar/Title").GetComponent<NativeTextSprite>().text=StaticData.textSettings.TEXT_EMAILS;
		claimAllBt.transform.Find("Text").GetComponent<NativeTextSprite>().text=StaticData.textSettings.TEXT_CLAIMALL;
		claimAllBt.SetClickEvent(()=>{
			if(_claimingAll) return;
			SoundManager.GetInstance().Play("button",1f);
			// The animation clears the lists only after its 0.5 s steps have finished, so taps on
			// this button and on single items are ignored while it runs.
			_claimingAll=true;
			StartCoroutine(GetGiftsAnimation());
			NetworkCenter.ClaimAllGifts();
		});

		InitialGifts(NoticeAndActivityData.giftList);
	}

	public IEnumerator GetGiftsAnimation()
	{
		// Every gift is credited before any animation plays, so stopping the coroutine early loses
		// no reward.
		foreach(GiftItem gift in _giftItems) UserInformation.AddResource(gift.Type,gift.Amount);
		// Index i pairs each gift with its view, so this relies on the two lists staying aligned.
		// Rewards start 0.5 s apart, so 4 gifts take 2 s before the lists are cleared.
		for(int i=0;i<_giftItems.Count;i++){
			AnimationPoolManager.GetInstance().CreateReward(_giftItemsView[i].image.imageRegion,
				_giftItemsView[i].giftName.text,new Vector2(0,_giftItemsView[i].transform.position.y));
			yield return new WaitForSeconds(0.5f);
		}
		ClearClaimedGifts();
	}

	private void ClearClaimedGifts()
	{
		giftList.RemoveAll();
		for(int i=0;i<_giftItemsView.Count;i++){
			Destroy(_giftItemsView[i].gameObject);
		}
		_giftItemsView.Clear();
		_giftItems.Clear();
		// The count is set to 0 rather than decremented, because every gift leaves at once.
		UserInformation.giftCount=0;
		_claimingAll=false;
	}

	private void OnDisable()
	{
		// Hiding stops the claim-all animation, but every gift was already credited and claimed.
		if(_claimingAll) ClearClaimedGifts();
	}

	public void InitialGifts(List<GiftItem> gifts)
	{
		giftList.transform.localPosition=new Vector3(0,-6f,-20);
		_giftItemsView=new List<GiftItemView>();
		_giftItems=gifts;
		// A null list shows the empty tip and builds no rows.
		if(_giftItems==null){
			noTips.gameObject.SetActive(true);
			Debug.LogError("Gift is null");
			return;
		}
		noTips.gameObject.SetActive(_giftItems.Count==0);



		for(int i=0;i<_giftItems.Count;i++){
			GameObject clone=(GameObject)GameObject.Instantiate(prefabGift);
			clone.transform.parent=giftList.transform;
			// Rows sit 290 units apart from x = -450, so the third gift (i = 2) lands at x = 130.
			clone.transform.localPosition=new Vector3(-450+290*i,-35,0);
			giftList.AddItem(clone);
			GiftItemView item=clone.GetComponent<GiftItemView>();
			_giftItemsView.Add(item);
			item.Initial(_giftItems[i]);

			// Each handler keeps its own clone and item. Removal from both lists goes by
			// reference, not by index, so the remaining gifts and views stay paired.
			item.claimBt.SetClickEvent(()=>{
				if(_claimingAll) return;
				UserInformation.AddResource(item.giftItem.Type,item.giftItem.Amount);
				UserInformation.giftCount--;
				giftList.RemoveItem(clone);
				_giftItems.Remove(item.giftItem);
				_giftItemsView.Remove(item);
				GameObject.Destroy(clone);

				AnimationPoolManager.GetInstance().CreateReward(item.image.imageRegion,item.giftName.text,new Vector2(0,0));
			});
		}
	}
}
