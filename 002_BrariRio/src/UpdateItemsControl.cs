/*
 * Builds four upgrade slots for the current gun and keeps at most one of them selected. Awake
 * loads the main gun's data, instantiates four UpdateItem prefabs in a row, binds each to the
 * GunProperty equal to its index, and wires their clicks to a toggle handler. A vertical drag on
 * the shared touch area moves to the next or previous gun along a fixed id chain through
 * HomeUIController.SelectGun, and a short tap deselects all slots. Gun refreshes from
 * HomeUIController reload _data and every slot, and delegateShowUpgradeItem selects one slot by
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpdateItemsControl : MonoBehaviour
{

	#region Public Properties

	public GameObject upgradeItemPrefab;

	#endregion  //Public Properties

	#region Private Properties

	private TouchableObject _touchObj;

	private List<UpdateItem> _items;

	private GunBaseData _data;

	#endregion  //Private Properties

	#region Unity Lifecycle

	void Awake()
	{
		_data = GunDataSettings.GetGunData((int)UserInformation.mainGunId);

		for (int i = 0; i < 4; i++)
		{
			GameObject obj = Instantiate(upgradeItemPrefab) as GameObject;
			items.Add(obj.GetComponent<UpdateItem>());
			obj.transform.parent = transform;
			// Slots sit 220 units apart: slot 0 at x 6.4, slot 3 at x 666.4.
			obj.transform.localPosition = new Vector3(i * 220 + 6.4f, 3f, -5f);
		}

		for (int i = 0; i < items.Count; i++)
		{
			items[i].Init((GunProperty)i);
			items[i].delegateClick = (int index) =>
			{
				// Init hands out property values 0 to 3 only, so a value of 4 coming from a slot
				// is folded onto the last slot.
				if (index == 4)
				{
					index = 3;
				}
				for (int j = 0; j < items.Count; j++)
				{
					if (index == j)
					{
						// Tapping the selected slot deselects it, and every other slot is always
						// deselected, so at most one stays selected.
						if (items[j].isSelected == true)
						{
							items[j].SetSelect(false);
						}
						else
						{
							items[j].SetSelect(true);
						}
					}
					else
					{
						items[j].SetSelect(false);
					}
				}
			};
		}

		touchObj.SetClickEvent((TouchWrapper obj) => 
		{
			// A y change of more than 60 between press and release counts as a drag; anything
			// within ±60 counts as a tap.
			if (obj.position.y - obj.downPosition.y > 60)
			{
				int next = GetNextGunID();
				HomeUIController.SelectGun((GunType) next);
			}
			else if (obj.position.y - obj.downPosition.y < -60)
			{
				int pre = GetPreGunID();
				HomeUIController.SelectGun((GunType) pre);
			}else{
				for (int i = 0; i < items.Count; i++)
				{
					items[i].SetSelect(false);
				}
			}
		});
		HomeUIController.delegateOnRefreshGunInfo += SetInfo;
		HomeUIController.delegateShowUpgradeItem += ShowUpgradeItem;
	}

	#endregion  //Unity Lifecycle

	private int GetNextGunID()
	{
		// Two separate chains of ids. Each chain's last id maps to itself, and an unknown id
		// returns unchanged, so navigation stops at the ends. For example, 112202 gives 112401.
		switch (_data.gunID)
		{
		case 101101:
			return 101102;
		case 101102:
			return 111101;
		case 111101:
			return 111102;
		case 111102:
			return 121101;
		case 121101:
			return 121102;
		case 121102:
			return 131101;
		case 131101:
			return 131102;
		case 131102:
			return 141101;
		case 141101:
			return 141102;
		case 141102:
			return 141102;
		case 102201:
			return 112201;
		case 112201:
			return 112202;
		case 112202:
			return 112401;
		case 112401:
			return 122401;
		case 122401:
			return 132201;
		case 132201:
			return 132202;
		case 132202:
			return 132401;
		case 132401:
			return 142401;
		case 142401:
			return 142401;
		}
		return _data.gunID;
	}
	
	private int GetPreGunID()
	{
		// This is the reverse of GetNextGunID, and the first id of each chain maps to itself.
		switch (_data.gunID)
		{
		case 101101:
			return 101101;
		case 101102:
			return 101101;
		case 111101:
			return 101102;
		case 111102:
			return 111101;
		case 121101:
			return 111102;
		case 121102:
			return 121101;
		case 131101:
			return 121102;
		case 131102:
			return 131101;
		case 141101:
			return 131102;
		case 141102:
			return 141101;
		case 102201:
			return 102201;
		case 112201:
			return 102201;
		case 112202:
			return 112201;
		case 112401:
			return 112202;
		case 122401:
			return 112401;
		case 132201:
			return 122401;
		case 132202:
			return 132201;
		case 132401:
			return 132202;
		case 142401:
			return 132401;
		}
		return _data.gunID;
	}

	private void ShowUpgradeItem(int pro)
	{
		// The count of 4 is fixed here, so pro must be between 0 and 3.
		for (int i = 0; i < 4; i++)
		{
			items[i].SetSelect(false);
		}
		items[pro].SetSelect(true);
	}


	#region Public Properties

	public List<UpdateItem> items
	{
		get
		{
			if (_items == null)
			{
				_items = new List<UpdateItem>();
			}
			return _items;
		}
	}

	#endregion  //Public Properties

	#region Private Properties

	private TouchableObject touchObj
	{
		get
		{
			if ( _touchObj == null )
			{
				_touchObj = transform.Find("TouchObj").GetComponent<TouchableObject>();
			}
			return _touchObj;
		}
	}

	#endregion  //Private Properties

	#region Public Methods

	public void SetInfo(GunType type)
	{
		GunBaseData data = GunDataSettings.GetGunData((int)type);
		// GetNextGunID and GetPreGunID read _data, so swiping continues from whichever gun was
		// refreshed last.
		_data = data;
		for (int i = 0; i < items.Count; i++)
		{
			items[i].RefreshInfo((int)type);
		}
	}
	#endregion  //Public Methods

	void OnDestroy()
	{
		HomeUIController.delegateOnRefreshGunInfo -= SetInfo;
		HomeUIController.delegateShowUpgradeItem -= ShowUpgradeItem;
	}
	
	#region Coroutine Methods
	#endregion  //Coroutine Methods
}
