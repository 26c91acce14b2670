/*
 * Links paired Gemini zombies through ZombieGeminiControl. A Gemini_1032 registers in the A list
 * and any other type in the B list, and each unregisters when destroyed. When a Gemini_1032 or
 * Gemini_1037 dies, it leaves its own list and buffs every member of the opposite list.
 * ActionOfList skips zombies whose isAddBuff is already set, so repeated partner deaths do not
 * stack buffs through this path.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 双子指挥官被消灭后，另一个双子指挥官可以获得强化
/// </summary>
public class GeminiComponent : MonoBehaviour 
{
    public const int GEMINI_A = 0;
    public const int GEMINI_B = 0;
    private Zombie _zombie;
    private bool _isAddBuff;

    public System.Action delegateDeadOfA;
    public System.Action delegateDeadOfB;

    public static GeminiComponent AttachedTo(Zombie zombie)
    {
        GeminiComponent ret = zombie.gameObject.AddComponent<GeminiComponent>();
        zombie.delegateOnActiveFlase += () =>
        {
            Destroy(ret);
        }; 
        ret.Init();
        return ret;
    }

    /// <summary>
    /// Removes from both lists without checking which one holds this component. List.Remove just
    /// returns false for a missing item.
    /// </summary>
    void OnDestroy()
    { 
        zombie.delegateDead -= DeadAction;
        ZombieGeminiControl.GeminiAList.Remove(this);
        ZombieGeminiControl.GeminiBList.Remove(this);
    }

    private void Init()
    {
        _isAddBuff = false;
        if(zombie.property.type == ZombieType.Gemini_1032)
        {
            ZombieGeminiControl.GeminiAList.Add(this);
        }else{
            ZombieGeminiControl.GeminiBList.Add(this);
        }
        zombie.delegateDead += DeadAction;
    }

    public bool isAddBuff
    {
        get{ return _isAddBuff; }
        set{ _isAddBuff = value; }
    }

    /// <summary>
    /// Removing itself first keeps the dead zombie out of the list when its partner later dies.
    /// </summary>
    private void DeadAction(BeAttackType type)
    {
        if(zombie.property.type == ZombieType.Gemini_1032)
        {
            ZombieGeminiControl.GeminiAList.Remove(this);
            ActionOfList(ZombieGeminiControl.GeminiBList); 

        }
        if (zombie.property.type == ZombieType.Gemini_1037)
        {
            ZombieGeminiControl.GeminiBList.Remove(this);
            ActionOfList(ZombieGeminiControl.GeminiAList); 
        } 
        
    }

    private void ActionOfList(List<GeminiComponent> list)
    {
        for (int i = 0,length = list.Count; i < length; i++)
        { 
            if (list[i].isAddBuff == false)
            {
                list[i].isAddBuff = true;
                AddBuff(list[i].GetComponent<Zombie>());
            }
        }
    }

    /// <summary>
    /// Life is capped at its initial value after scaling. Speed's scaled value also becomes its
    /// initial value, so code reading initialValue sees the buffed speed.
    /// </summary>
    private void AddBuff(Zombie zombie)
    {
        zombie.property.life.SetValueByMultiple(2);
        if(zombie.property.life.value >= zombie.property.life.initialValue)
        {
            zombie.property.life.value = zombie.property.life.initialValue;
        }
        zombie.property.speed.SetValueByMultiple(3);
        zombie.property.speed.initialValue = zombie.property.speed.value;
        zombie.property.damage.SetValueByMultiple(4);
    }

    private Zombie zombie
    {
        get
        {
            if (_zombie == null)
            {
                _zombie = GetComponent<Zombie>();
            } 
            return _zombie;
        }
    }
}
