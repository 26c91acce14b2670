/*
 * Relays UI refresh requests through static events and checks whether the player can afford a coin
 * or diamond cost. Game code calls RefreshGunItem, RefreshPackage or RefreshUpgradeButton, and
 * each raises its event only when a handler is attached. CheckEnough routes a cost to CheckCoins
 * or CheckDiamonds by currency type. When the balance in UserInformation is short, those methods
 * open the PurchaseWindow with an offer tier chosen by the size of the shortfall and return false.
 */
using UnityEngine;
using System;

public class CommonUIControler
{
    public static event Action<int> eventOnRefreshPackage;
    public static event Action eventOnRefreshUpgradeButton;
    public static event Action eventOnRefreshGunItem;
    public static void RefreshGunItem()
    {
        if (eventOnRefreshGunItem != null)
            eventOnRefreshGunItem();
    }
    
    public static void RefreshPackage(int index)    //刷新包裹
    {
        if (eventOnRefreshPackage != null)
            eventOnRefreshPackage(index);
    }
	
    public static void RefreshUpgradeButton()
    {
        if (eventOnRefreshUpgradeButton != null)
            eventOnRefreshUpgradeButton();
    }
	
	public static bool CheckEnough(int needValue, com.lantevan.shop.CostType type)
    {
        if (type == com.lantevan.shop.CostType.Coin)
            return CheckCoins(needValue);
        if (type == com.lantevan.shop.CostType.Diamond)
            return CheckDiamonds(needValue);
        // Any CostType other than Coin or Diamond counts as not affordable, and no purchase window
        // is shown.
        return false;
    }
    
    public static bool CheckCoins(int needValue)
    {
        // A need equal to the balance is affordable; only a strictly larger need opens the window.
        if (needValue > UserInformation.coins)
		{	
			int coinsDelta = needValue - UserInformation.coins;
			
			// Tiers are checked in order against column 0 of each coinsData row, with strict "<".
			// For example, needing 150 with 100 coins gives a shortfall of 50, which falls into
			// the first row whose column 0 exceeds 50. Column 0 is also the amount shown and
			// column 1 the second value passed to Show.
			if( coinsDelta < ConstantData.coinsData[0,0])
			{	
				// The true flag marks a coin offer. The lambda runs the IAP purchase, with indices
				// 4, 5 and 6 used for the three coin tiers.
				PurchaseWindow.GetInstance().Show((int)ConstantData.coinsData[0,0], (int)ConstantData.coinsData[0,1], true, () => { IAPHelper.Pay(4); });
			}
			else if (coinsDelta < ConstantData.coinsData[1,0])
			{		
				
					PurchaseWindow.GetInstance().Show((int)ConstantData.coinsData[1,0], (int)ConstantData.coinsData[1,1], true, () => { IAPHelper.Pay(5);});
				
			}
			else
			{
					PurchaseWindow.GetInstance().Show((int)ConstantData.coinsData[2,0], (int)ConstantData.coinsData[2,1], true, () => { IAPHelper.Pay(6);});
			}
			
            // The result is false even if the player goes on to buy, because the purchase runs
            // only from the window's callback. Callers must check again afterwards.
            return false;
        }
        else
            return true;
    }

   
    public static bool CheckDiamonds(int needValue)    //检查宝石数量
    {
        if (needValue > UserInformation.diamond)
        {
			int diamondsDelta = needValue - UserInformation.diamond;
			
			// Diamond tiers use "<=", unlike coins. A shortfall exactly equal to gemsData[0,0]
			// stays in the first tier, whereas an equal coin shortfall moves up a tier.
			if( diamondsDelta <= ConstantData.gemsData[0,0])
			{	
				
					// The false flag marks a gem offer, and purchase indices 1, 2 and 3 cover the
					// three gem tiers.
					PurchaseWindow.GetInstance().Show((int)ConstantData.gemsData[0,0], (int)ConstantData.gemsData[0,1], false, () => { IAPHelper.Pay(1);});
				
			}
			else if (diamondsDelta <=  ConstantData.gemsData[1,0])
			{		
				
					PurchaseWindow.GetInstance().Show((int)ConstantData.gemsData[1,0], (int)ConstantData.gemsData[1,1], false, () => { IAPHelper.Pay(2);});
				
			}
			else
			{
					PurchaseWindow.GetInstance().Show((int)ConstantData.gemsData[2,0], (int)ConstantData.gemsData[2,1], false, () => { IAPHelper.Pay(3);});
			}
            return false;
        }
        else
            return true;
    }
	


}
