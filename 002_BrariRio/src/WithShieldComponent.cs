/*
 * Gives a zombie a timed shield. The Control coroutine, started in Init, raises the shield once
 * for four seconds after a six-second wait. The Hurt delegate, also installed in Init, cuts
 * incoming damage to a hundredth while the shield is up.
 */
using UnityEngine;
using System.Collections;
using System;

public class WithShieldComponent : MonoBehaviour {
    private Zombie _zombie;
    /// <summary>
    /// True only while the defense pose is up; Hurt reads it to scale damage.
    /// </summary>
    private bool _isHighArmor = false;
    private int _changeCount = 0;
    private CommonHurt _commonHurt;
    public static WithShieldComponent AttachedTo(Zombie zombie, ZombieSpotInfo spotInfo)
    {
        WithShieldComponent ret = zombie.gameObject.AddComponent<WithShieldComponent>();
        zombie.delegateOnActiveFlase += () => {
            Destroy (ret);
        };
        ret.Init(spotInfo);
        return ret;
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

    private void Init(ZombieSpotInfo spotInfo)
    {
		NormalComponent.AttachTo(zombie,spotInfo,true);
		zombie.delegateHurt = new Action<float, BeAttackType>(
			Hurt
		);
        StartCoroutine("Control");
    }

    /// <summary>
    /// Created on the first hit through CommonHurt.AttachedTo and reused for every later hit.
    /// </summary>
    private CommonHurt commonHurt
    {
        get
        {
            if (_commonHurt == null)
            {
                _commonHurt = CommonHurt.AttachedTo(zombie);
            }
            return _commonHurt;
        }
    }

    private string lastSequence;
    /// <summary>
    /// Runs a single cycle: if zombieStatus is not 1 at the start, wait 6 seconds, raise the
    /// shield, wait 4 seconds, then lower it. Each of the two steps is skipped when zombieStatus is
    /// 1 or 3 at that moment.
    /// </summary>
    IEnumerator Control()
    {
        if (zombie.zombieStatus != 1)
        {
            yield return new WaitForSeconds(6);
            if (zombie.zombieStatus != 1 && zombie.zombieStatus != 3)
            {
                _isHighArmor = true;
                // The running sequence is saved so it can be restored later, and its name decides
                // between the front and side defense poses.
                lastSequence = zombie.gafMovieClip.currentSequence.name;
                // Pathfinding and movement stop while shielded; speed.Reset brings the speed back
                // afterwards.
                zombie.speciality.needAstar = false;
                zombie.property.speed.value = 0;
                zombie.gafMovieClip.settings.wrapMode = GAF.Core.GAFWrapMode.Once  ;
                if (lastSequence.Contains("front"))
                {
                    zombie.gafMovieClip.setSequence("defense_front");
                }
                else
                {
                    zombie.gafMovieClip.setSequence("defense_side");
                }
            }
            yield return new WaitForSeconds(4);
            if (zombie.zombieStatus != 1 && zombie.zombieStatus != 3)
            {
                _isHighArmor = false;
                zombie.gafMovieClip.settings.wrapMode = GAF.Core.GAFWrapMode.Loop;
                zombie.gafMovieClip.setSequence(lastSequence);
                zombie.speciality.needAstar = true;
                zombie.property.speed.Reset();
            }
        }
    }

		/// <summary>
		/// A hit of 250 removes 2.5 life while shielded and 250 otherwise; the zombie dies once
		/// life reaches 0 or below.
		/// </summary>
		private void Hurt(float damage, BeAttackType type){
			if(_isHighArmor){
				zombie.property.life.value -= damage/100f;
			}else{
				zombie.property.life.value -= damage;
			}

			commonHurt.Show(zombie.property.life.value, type);
			
			if (zombie.property.life.value <= 0){
				zombie.Dead (type);
			}
		}

}
