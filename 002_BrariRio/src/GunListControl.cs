/*
 * Fills a main and a sub gun list with one item per GunType value and keeps one highlighted item
 * in each. InitGunList sorts the values, wires each item's click handler and highlights item 0 of
 * both lists. A click moves that list's shared selection background under the clicked item, slides
 * it into place with MoveSelectBg, recolours the list and reports the type through
 * delegateClickGunItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GunListControl : MonoBehaviour{
	public GameObject gunItemPreafb;
	UIPortraitListDefaultController _mainGunList;//主武器列表
	UIPortraitListDefaultController _subGunList;
	/// <summary>
	/// Found by child name on first use, then cached.
	/// </summary>
	UIPortraitListDefaultController mainGunList{
		get{
			if(_mainGunList==null){
				_mainGunList = transform.Find("MainGunList").GetComponent<UIPortraitListDefaultController>();
			}
			return _mainGunList;
		}
	}
	UIPortraitListDefaultController subGunList{
		get{
			if(_subGunList==null){
				_subGunList=transform.Find("SubGunList").GetComponent<UIPortraitListDefaultController>();
			}
			return _subGunList;
		}
	}
	GameObject _mainGunSelect;
	GameObject _subGunSelect;//记录当前选中某把枪的背景
	public GameObject mainGunSelect{
		get{
			if(_mainGunSelect==null){
				_mainGunSelect=transform.Find("GunItemSelected1").gameObject;
			}
			return _mainGunSelect;
		}
	}
	public GameObject subGunSelect{
		get{
			if(_subGunSelect==null){
				_subGunSelect=transform.Find("GunItemSelected2").gameObject;
			}
			return _subGunSelect;
		}
	}
	public Action<GunType> delegateClickGunItem;
	/// <summary>
	/// Setting it false skips only the next ShowWeaponAnimation call, which resets it to true.
	/// </summary>
	public static bool needListAnimation = true;
	public void InitGunList(){
		int mainIndex=0;
		int subIndex=0;
		Array gunArray=Enum.GetValues(typeof(GunType));
		for(int i=0;i<gunArray.Length;i++){
			GameObject gun=Instantiate(gunItemPreafb) as GameObject;
			int gunType=(int)gunArray.GetValue(i);
			#region process main gun
			// The thousands digit of the enum value picks the list: 21003 % 10000 / 1000 is 1, so
			// it goes to the main list, while 12005 gives 2 and goes to the sub list.
			if(gunType % 10000 / 1000 == 1) {//主武器
				gun.GetComponent<GunShowItem>().Init((GunType)gunType,i);
				// delegateClickGunItem is called without a null check, so it must be assigned
				// before any click.
				gun.GetComponent<GunShowItem>().delegateClick=delegate {
					// Setting parent keeps the world position, so the background's local y becomes
					// its offset from the clicked item, which MoveSelectBg then closes.
					mainGunSelect.transform.parent=gun.transform;
					StartCoroutine(MoveSelectBg(mainGunSelect));
					for(int j=0;j<mainGunList.list.container.Count;j++){
						mainGunList.list.container[j].GetComponent<GunShowItem>().SetColor(new Color(155f/255f,155f/255f,155f/255));
					}
					gun.GetComponent<GunShowItem>().SetColor(new Color(244f/255f,244f/255f,244f/255f));
					delegateClickGunItem((GunType)gunType);
				};
				gun.transform.parent=mainGunList.transform;
				// Items stack 170 units apart from y 190: index 0 sits at 190, index 1 at 20,
				// index 2 at -150.
				gun.transform.localPosition=new Vector3(0,190-170*mainIndex,10);
				mainGunList.list.container.AddItem(gun);
				mainIndex++;
			}
			#endregion
			#region process sub gun
			else{
				gun.GetComponent<GunShowItem>().delegateClick=delegate {
					subGunSelect.transform.parent=gun.transform;
					StartCoroutine(MoveSelectBg(subGunSelect));
					for(int j=0;j<subGunList.list.container.Count;j++){
						subGunList.list.container[j].GetComponent<GunShowItem>().SetColor(new Color(155f/255f,155f/255f,155f/255));
					}
					gun.GetComponent<GunShowItem>().SetColor(new Color(244f/255f,244f/255f,244f/255f));
					delegateClickGunItem((GunType)gunType);
				};
				gun.transform.parent=subGunList.transform;
				gun.transform.localPosition=new Vector3(0,190-170*subIndex,10);
				subGunList.list.container.AddItem(gun);
				gun.GetComponent<GunShowItem>().Init((GunType)gunType,i);
				subIndex++;
			}
			#endregion
		}
		// Indexing item 0 needs at least one main and one sub GunType value.
		mainGunSelect.transform.parent=mainGunList.list.container[0].transform;
		mainGunSelect.transform.localPosition=new Vector3(1f,0,-1);
		subGunSelect.transform.parent=subGunList.list.container[0].transform;
		subGunSelect.transform.localPosition=new Vector3(1,0,-1f);
		// Unselected items get a grey of 155/255 and the selected one 244/255.
		for(int i=0;i<mainGunList.list.container.Count;i++){
			mainGunList.list.container[i].GetComponent<GunShowItem>().SetColor(new Color(155f/255f,155f/255f,155f/255));
		}
		mainGunList.list.container[0].GetComponent<GunShowItem>().SetColor(new Color(244f/255f,244f/255f,244f/255f));
		for(int i=0;i<subGunList.list.container.Count;i++){
			subGunList.list.container[i].GetComponent<GunShowItem>().SetColor(new Color(155f/255f,155f/255f,155f/255));
		}
		subGunList.list.container[0].GetComponent<GunShowItem>().SetColor(new Color(244f/255f,244f/255f,244f/255f));
	}


	/// <summary>
	/// Steps 30 units per frame toward local y 0 until within 30, then snaps: from y 170 it goes to
	/// 140, 110, 80, 50 and 20, then stops after five frames.
	/// </summary>
	IEnumerator MoveSelectBg(GameObject o){
		float deltaY=o.transform.localPosition.y;
		int temp=1;
		if(deltaY>0){
			temp=-1;
		}
		while(Mathf.Abs(o.transform.localPosition.y)>30){
			o.transform.localPosition+=new Vector3(0,30*temp,0);
			yield return 0;
		}
		o.transform.localPosition=new Vector3(1f,0,-9);
	}

	public void ShowGunList(bool showMainGun){
		mainGunList.gameObject.SetActive (showMainGun);
		subGunList.gameObject.SetActive (!showMainGun);
	}

	public void ShowWeaponAnimation(bool showMainGun){
		if (!needListAnimation) {
			needListAnimation = true;
			return;
		}
		if (showMainGun) {
			for (int i = 0; i < mainGunList.container.Count; i++) {
				// MoveFrom starts each item 600 units below this object and moves it back to its
				// current place over 0.5 seconds.
				iTween.MoveFrom(mainGunList.container[i],this.transform.position+new Vector3(0,-600,0),0.5f);
			}
		} else {
			for (int i = 0; i < subGunList.container.Count; i++) {
				iTween.MoveFrom(subGunList.container[i],this.transform.position+new Vector3(0,-600,0),0.5f);
			}
		}
	}

	public void AutoMoveWhenSelected(int pos,float dy){
		// pos 1 picks the main list and any other value the sub list; MoveChildrenByItween runs
		// once per item, each time with the same dy.
		if(pos==1){//主枪
			for (int i =0; i <mainGunList.list.container.Count; i++) {
				mainGunList.list.MoveChildrenByItween(dy,500f);
			}
		}else{//副枪
			for (int i =0; i <subGunList.list.container.Count; i++) {
				subGunList.list.MoveChildrenByItween(dy,500f);
			}
		}
	}
}
