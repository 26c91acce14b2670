/*
 * Passes gameplay happenings to the in-game UI through static events. Gameplay code calls a method
 * such as HeroHurt, ShowGunReload or FinishGame, and that method raises its paired event with the
 * same arguments when at least one handler is attached. Handlers run synchronously in subscription
 * order, and one that throws stops the later ones. Because the events are static, subscribers stay
 * referenced and invoked until they unsubscribe.
 */
using UnityEngine;
using System;

public class GamingUIControler
{
    //UIEvent

    public static event Action<int, ZombieGiftType> delegateOnAddResouce;
    public static event Action delegateOnBossAppear;
    public static event Action<float> delegateOnHeroHurt;
    public static event Action delegateAfterRevive;
    public static event Action delegateOnFinishGame;
    public static event Action<float, int> delegateOnCombo;
    public static event Action delegateOnChangeGun;
    public static event Action<int, float> delegateOnEnergyChange;
    public static event Action<float> delegateOnReload;
    public static event Action<bool> delegateOnShowReloadTips;
    public static event Action<bool> delegateOnShowShell;
    public static event Action delegateOnStartGame;

    /// <summary>
    /// //游戏内事件接口
    /// </summary>

    public static void HeroHurt(float damage)
    {
        if (delegateOnHeroHurt != null)
            delegateOnHeroHurt(damage);
    }

    public static void Revive()
    {
        if (delegateAfterRevive != null)
            delegateAfterRevive();
    }

    /// <summary>
    /// The amount and gift type pass through unchanged to the same-ordered event arguments.
    /// </summary>
    public static void GetResource(int amount,ZombieGiftType type)
    {
        if (delegateOnAddResouce != null)
            delegateOnAddResouce(amount,type);
    }

    /// <summary>
    /// Energy percent and combo level are forwarded as given; no combo value is computed here.
    /// </summary>
    public static void CaculateCombo(float energyPercent,int level)      //控制连击加成
    {
        if (delegateOnCombo != null)
            delegateOnCombo(energyPercent,level);
    }

    public static void ChangeGun()
    {
        if (delegateOnChangeGun != null)
            delegateOnChangeGun();
    }

    public static void BossAppear()//boss出现
    {
        if (delegateOnBossAppear != null)
            delegateOnBossAppear();
    }

    /// <summary>
    /// true asks listeners to show shells and false to hide them.
    /// </summary>
    public static void ShowGunShell(bool needShow)  //是否显示弹壳
    {
        if (delegateOnShowShell != null)
            delegateOnShowShell(needShow);
    }

    public static void StartGame()   //游戏开始
    {
        if (delegateOnStartGame != null)
            delegateOnStartGame();
    }

    public static void FinishGame()      //游戏结束
    {
        if (delegateOnFinishGame != null)
            delegateOnFinishGame();
    }

    /// <summary>
    /// The reload time is forwarded untouched to the reload listeners.
    /// </summary>
    public static void ShowGunReload(float time)      //控制换弹
    {
        if (delegateOnReload != null)
            delegateOnReload(time);
    }
    public static void ShowReloadTips(bool show)      //控制换弹：提示
    {
        if (delegateOnShowReloadTips != null)
            delegateOnShowReloadTips(show);
    }
    /// <summary>
    /// The gun position comes first and the energy value second, matching the event's argument
    /// order.
    /// </summary>
    public static void ShowGunEnergy(int gunPosition, float  energy)   //控制蓝条减少
    {
        if (delegateOnEnergyChange != null)
            delegateOnEnergyChange(gunPosition, energy);
    }
}
