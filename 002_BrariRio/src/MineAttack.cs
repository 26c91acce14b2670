/*
 * Makes the device blow itself up when any zombie comes within explosionRadius. The blast damages
 * every zombie the Obstacle tracks in its attack region.
 */
using UnityEngine;

[RequireComponent(typeof(Obstacle))]
public class MineAttack : BaseMonoBehaviour
{
    public int explosionRadius;
 

    private Obstacle _obs;               //得到此设施的属性

    void Awake()
    {
        _obs = GetComponent<Obstacle>();
        _obs.delegateOnDestroy = delegate()
        {
            // The destroy handler runs inside the Obstacle's one-time destruction step, after the
            // leave handlers, while the zombie list still holds its entries.
            for (int i = 0; i < _obs.zombies.Count; i++)
            {
                _obs.zombies[i].Hurt(_obs.damage, BeAttackType.Normal, HurtSource.Others);//爆炸时，对僵尸进行狂轰滥炸！！
            }
        };
    }

    void Update()
    {
        //如果在半径内找到，爆炸自杀
        if (_obs.FindZombies(explosionRadius).Count > 0)
        {
            // Dealing damage equal to the remaining life brings life to 0 or below, which triggers
            // destruction.
            _obs.GetHurt(_obs.life);
        }
    }
}
