/*
 * Changes zombie speed through the enter and leave handlers of the Obstacle. The device's effect
 * value is used as a percentage.
 */
using UnityEngine;
using System.Collections;
//内容：水迟缓

[RequireComponent(typeof(Obstacle))]
public class MachineSlow :BaseMonoBehaviour
{
    private bool _flag;
    private Obstacle _obs;              //得到此设施的属性

    void Awake()
    {
        _flag = false;
        _obs = GetComponent<Obstacle>();
        _obs.delegateOnZombieEnter = delegate(Zombie z)
        {
            // Effect 50 multiplies speed by 0.5 on entry, and the leave handler multiplies it by
            // 100/50 = 2 to restore it.
            z.property.speed.SetValueByMultiple(_obs.effect / 100);
        };

        _obs.delegateOnZombieLeave = delegate(Zombie z)
        {
            z.property.speed.SetValueByMultiple(100 / _obs.effect);
        };
    }

    IEnumerator AppearWater()
    {
        if (!_flag)
        {
            _flag = true;
        }
        yield return 0;
    }

    void Update()
    {
        if (_obs.zombies.Count > 0 && ZombieSystemManager.instance.isZombieCreateing)
        {
        }
    }
}
