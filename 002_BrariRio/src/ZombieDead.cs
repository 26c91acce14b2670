/*
 * Handles a zombie's death. Awake scales the drop rates by the current activity percentages, sets
 * the clip so a finished die sequence returns the zombie to the factory, and points
 * zombie.delegateDead at ShowDead. ShowDead plays the death sound and runs any dead-animation and
 * dead-position delegates that other components set. It then removes the zombie from the system
 * manager's lists and counts the kill toward totals and achievements.
 */
using UnityEngine;
using System;

/// <summary>
/// 僵尸死亡类
/// </summary>
public class ZombieDead : MonoBehaviour {
		
		private Vector3 _position;
		private GameObject _zombieBroken;
		private string _frameName;
		private Zombie _zombie;
		private bool _isNormalDead;
    private GameObject _deadSound;

    //下落几率
    private float dropCoinsRatePrecent = 5f;
    private float dropBoxRatePrecent = 5f;
    private float dropSoulRatePrecent = 5f;
    private int[] dropSoulAmount = new int[2];
    private const int commonBoxDropRate = 2;
    private const int commonCoinDropRate = 5;

    /// <summary>
    /// 设置僵尸倒地动画
    /// </summary>
    public Action<Zombie, BeAttackType> delegateSetDeadAnimation;
		public Action<Zombie> delegateSetDeadPosition;

    private static int _deadIndex = 1;
    private static int _deadAmount;

    void Awake()
    {
        SetCoinAndBoxPercent();

        // Without a clip no die-sequence hook is installed, but delegateDead is still set.
        if(zombie.gafMovieClip != null)
        zombie.gafMovieClip.delegateOnceEnd = (name) =>
        {
            if (name.Contains("die"))
            {
                ZombieFactory.instance.DestroyZombie(zombie.property.type, zombie);
            }
        };
				zombie.delegateDead = new Action<BeAttackType> (ShowDead);
    }

    private void SetCoinAndBoxPercent()
    {
        // A coins percent of 2 turns the base 5 into 10; this scaling runs once per component, in
        // Awake.
        dropCoinsRatePrecent = dropCoinsRatePrecent * NoticeAndActivityData.coinsRatePercent;
        dropBoxRatePrecent = dropBoxRatePrecent * NoticeAndActivityData.materialRatePercent;       
    }

    private void PlayDeadSound(){
        SoundManager.GetInstance().Play("die_burst", 0.7f);
    }

		private void ShowDead(BeAttackType type){
            PlayDeadSound();
			// The self-destruct and summon components set this to replace the normal fall with an
			// explosion.
			if(delegateSetDeadAnimation != null){
				delegateSetDeadAnimation(zombie, type);
			}
			if(delegateSetDeadPosition != null){
				delegateSetDeadPosition(zombie);
			}
		    
			ZombieSystemManager.instance.zombieList.Remove (zombie);
            ZombieSystemManager.instance.targetIndexDic.Remove(zombie);

            NoticeAndActivityData.killZombieTotalAmount ++;
            GameGlobal.killZombieAmount++;

			UserInformation.AddAchievement(AchievementType.KillZombie,1);
			// _zombie is already filled here because the zombie getter ran earlier in this method;
			// flying types share one achievement, while Cowboy, Pirate and Dog each have their
			// own.
			if(_zombie.property.type == ZombieType.Fly_1017 ||
			   _zombie.property.type == ZombieType.FlyHeavy_1018 ||
			   _zombie.property.type == ZombieType.Bat_1019 || 
			   _zombie.property.type == ZombieType.Dragon_1040 || 
			   _zombie.property.type == ZombieType.Bat_1039){
				UserInformation.AddAchievement(AchievementType.KillZombieFly,1);
			}else if(_zombie.property.type == ZombieType.Cowboy_1027){
				UserInformation.AddAchievement(AchievementType.KillZombieCowBoy,1);
			}else if(_zombie.property.type == ZombieType.Pirate_1030){
				UserInformation.AddAchievement(AchievementType.KillZombiePirate,1);
			}else if(_zombie.property.type == ZombieType.Dog_1021){
				UserInformation.AddAchievement(AchievementType.KillZombieDog,1);
			}
		}

		void OnDestroy(){
				
		}

		public Zombie zombie{
				get{
						if(_zombie == null){
								_zombie = GetComponent<Zombie>();		
						}
						return _zombie;
				}
		}
}
