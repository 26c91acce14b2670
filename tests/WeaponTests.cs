using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The weapon screen lists every gun, shows the one chosen and buys it.</summary>
	public class WeaponTests
	{
		[Fact]
		public void TheWeaponScreenShowsTheChosenGunAndBuysItWithCoins()
		{
			DataTests.Boot();
			HomeUIController.homeState = UIViewState.Home;
			Frames.Camera();
			Stored = new GameObject("Stored");
			Stored.SetActive(false);
			WeaponUIControl screen = Screen();
			// Home's panels as the scene holds them; UIGolobalView.Awake starts the weapon screen.
			GameObject home = new GameObject("UIGolobalView");
			home.SetActive(false);
			UIGolobalView view = home.AddComponent<UIGolobalView>();
			view.weaponUI = screen;
			view.missionUI = Part<MissionUIView>(Stored, "Mission");
			view.deviceUI = Part<DeviceUIControl>(Stored, "Device");
			view.homeUI = Part<HomeUIView>(Stored, "Home");
			home.SetActive(true);

			HomeUIController.ShowWeaponUI(false);
			EngineHost.RunFrames(30);
			Assert.Equal(UIViewState.Weapon, HomeUIController.homeState);
			Assert.Equal("Vulcan", screen.gunName.text);

			// Every gun is listed, the main ones apart from the rest.
			UIContainer list = screen.gunList.transform.Find("SubGunList").GetComponent<UIContainer>();
			Assert.Equal(10, screen.gunList.transform.Find("MainGunList").GetComponent<UIContainer>().Count);
			Assert.Equal(9, list.Count);
			GunBaseData gun = GunDataSettings.GetGunData((int)GunType.EVSCRTR);
			Frames.Tap(list[2].GetComponent<TouchableObject>());
			Assert.Equal(gun.gunName, screen.gunName.text);
			Assert.Equal(gun.priceCoins.ToString(), screen.coinsPrice.text);

			UserInformation.coins = gun.priceCoins + 100;
			Frames.Tap(screen.buyCoinsButton);
			Assert.Equal(100, UserInformation.coins);
			Assert.True(UserInformation.HasGun(gun.gunID));
			Assert.Equal(gun.gunID, UserInformation.secondaryGunId);
			Assert.True(screen.equippedTag.activeSelf);
			Assert.False(screen.buyCoinsButton.gameObject.activeSelf);
		}

		/// <summary>The weapon screen as its prefab holds it, inactive as the hidden screen is.</summary>
		static WeaponUIControl Screen()
		{
			GameObject go = new GameObject("WeaponUI");
			go.SetActive(false);
			WeaponUIControl screen = go.AddComponent<WeaponUIControl>();
			Fill(screen);
			Fill(screen.upgradeAnimation);
			GameObject item = Part<GunShowItem>(Stored, "GunItem").gameObject;
			Fill(item.GetComponent<GunShowItem>());
			screen.gunList.gunItemPreafb = item;
			foreach (string name in new[] { "MainGunList", "SubGunList" })
				Part<UIPortraitListDefaultController>(screen.gunList.gameObject, name);
			Part<Transform>(screen.gunList.gameObject, "GunItemSelected1");
			Part<Transform>(screen.gunList.gameObject, "GunItemSelected2");
			Part<WeaponChooseButton>(screen.chooseControl.gameObject, "MainWeaponButton");
			Part<WeaponChooseButton>(screen.chooseControl.gameObject, "SubWeaponButton");
			Part<TouchableObject>(screen.updateItems.gameObject, "TouchObj");
			UpdateItem row = Part<UpdateItem>(Stored, "UpdateItem");
			Fill(row);
			Part<Transform>(row.gameObject, "Selected");
			Part<Transform>(row.gameObject, "UpdateButtonWrapper");
			Part<TouchableObject>(row.gameObject, "TouchObj");
			Part<RectMesh>(row.lockBg, "Mask");
			UpdateItemInfo info = Part<UpdateItemInfo>(row.gameObject, "Info");
			Fill(info);
			info.stars = new GameObject[0];
			info.currentValue.text = "0";
			screen.updateItems.upgradeItemPrefab = row.gameObject;
			return screen;
		}

		/// <summary>Each empty public GameObject or component field: a child named after it holding that.</summary>
		static void Fill(Component owner)
		{
			foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(owner) != null) continue;
				if (f.FieldType == typeof(GameObject))
					f.SetValue(owner, Part<Transform>(owner.gameObject, f.Name).gameObject);
				else if (typeof(Component).IsAssignableFrom(f.FieldType))
					f.SetValue(owner, Part(owner.gameObject, f.Name, f.FieldType));
			}
		}

		static T Part<T>(GameObject parent, string name) where T : Component
		{
			return (T)Part(parent, name, typeof(T));
		}

		/// <summary>Under an inactive object: the prefabs (active, as saved, so their copies are, but
		/// asleep here as assets are) and the Home panels this test does not open.</summary>
		static GameObject Stored;

		/// <summary>A child holding the component.</summary>
		static Component Part(GameObject parent, string name, Type type)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			if (type == typeof(Transform)) return go.transform;
			Component c = go.AddComponent(type);
			if (c is NativeTextSprite text) text.font = new Font("Arial");
			return c;
		}

	}
}
