/*
 * Central zombie component that the required ZombieDead, ZombieBlood and ZEOGAFCreator sit beside.
 * It holds status, stats and the animation clip, and hands behaviour to delegates and events that
 * other components fill in. Init restarts the walk animation, copies the given property, runs
 * delegateInit, resets stats and, during a reward wave, boosts them. Each frame, Update forwards
 * speed through Move and then runs delegateUpdate. Hurt throttles hit sounds, forwards damage to
 * delegateHurt, then records combo and gun kill stats once life is at or below zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GAF.Core;
using UnityEngine;

[RequireComponent(typeof(ZombieDead), typeof(ZombieBlood), typeof(ZEOGAFCreator))]
public class Zombie : BaseMonoBehaviour
{
    /// <summary>
    /// Raised only through Destroy and SetAction.
    /// </summary>
    public event Action delegateOnActiveFlase;
    public event Action delegatePause;
    public event Action delegateStop;
    public event Action delegateResume;

    /// <summary>
    /// Only DEAD blocks Hurt and Move; Attack sets ATTACK, while Init and resetZombieStatus restore
    /// NORMAL.
    /// </summary>
    public const int NORMAL = 0;
    public const int ATTACK = 1;
    public const int BE_HURT = 2;
    public const int DEAD = 3;
    private int _zombieStatus = NORMAL;

    public int sizeX = 1;
    public int sizeY = 1;

    /// <summary>
    /// Hooks filled in by companion components; every call site checks for null, so an unset hook
    /// is skipped.
    /// </summary>
    public Action<bool> delegateAttackAnimation;
    public Action<BeAttackType> delegateDead;
    public Action<float,BeAttackType> delegateHurt;
    public Action delegateUpdate;
    public Action delegateInit;
    public Action<ZombieDirection> delegateAttack;
    public Action<float> delegateMove;

    private float _scale = 1.0f;
    private ZombieProperty _property;
    public ZombieProperty property
    {
        get
        {
            return _property;
        }
        set
        {
            _property = value;
        }
    }

    private float _earning;
	
    private float _offset;
    private bool _attackFront = true;
    private string _id;
    private int _armorType;

    private GAFMovieClip _gafMovieClip;
    public GAFMovieClip gafMovieClip
    {
        get
        {
            if (_gafMovieClip == null)
            {
                _gafMovieClip = GetComponent<ZEOGAFCreator>().clip;
            }
            return _gafMovieClip;
        }
    }

    private Obstacle _targetObstacle;

    //speciality
    private ZombieSpeciality _specially;

    public ZombieSpeciality speciality
    {
        get
        {
            if (_specially == null)
            {
                _specially = new ZombieSpeciality();
            }
            return _specially;
        }
    }

    /// <summary>
    /// Always returns 1, whatever _scale holds.
    /// </summary>
    public float currentScale
    {
        get
        {
            return 1;
        }
    }

    public Vector2 Center
    {
        get
        {
            // Shifts Position up by a quarter of rectangle.y; a rectangle.y of 80 adds 20.
            return Position + new Vector2(0, (rectangle.y / 4));
        }
    }

    public int zombieStatus
    {
        get
        {
            return _zombieStatus;
        }
        set
        {
            _zombieStatus = value;
        }
    }

    public void resetZombieStatus()
    {
        _zombieStatus = NORMAL;
    }

    private ZombieTarget _zombieTarget = ZombieTarget.Hero;

    private Vector3 _soulTowePosition;

    public ZombieTarget zombieTarget
    {
        get
        {
            return _zombieTarget;
        }
        set
        {
            _zombieTarget = value;
        }
    }

    public bool attackFront
    {
        get
        {
            return _attackFront;
        }
        set
        {
            _attackFront = value;
        }
    }

    public Vector2 rectangle;

    public void Init(ZombieProperty zombieProperty)
    {
        // Loops the animation and clears the red tint, so a reused zombie starts walking untinted.
        gafMovieClip.settings.wrapMode = GAFWrapMode.Loop;
        gafMovieClip.settings.zLayerScale = 0;
        gafMovieClip.SetRedColor(false);

        gafMovieClip.setSequence("walk_side" , true);

        //reset status
        _zombieStatus = NORMAL;

        // A new ZombieProperty is built from the argument rather than storing the argument itself.
        _property = new ZombieProperty(zombieProperty);

        float flag = UnityEngine.Random.value;

        if (delegateInit != null)
        {
            delegateInit();
        }

        // Reward scaling runs after ResetData, so property.Reset does not undo it.
        ResetData();

        //reward wave
        if (ZombieSystemManager.instance.duringRewardWave)
        {
            ChangeToRewardZombie();
        }
    }

    public void ChangeToRewardZombie()
    {
        // The int range is 0..99: 91-99 (9%) triples life, 71-90 (20%) gives 1.5x, and the rest
        // keep 1x.
        int rdnDouble = UnityEngine.Random.Range(0, 100);
        float lifeMultiple;
        if (rdnDouble > 90)
        {
            lifeMultiple = 3;
        }
        else if (rdnDouble > 70)
        {
            lifeMultiple = 1.5f;
        }
        else
        {
            lifeMultiple = 1;
        }

        property.life.value *= lifeMultiple;
        // initialValue takes the boosted life, so a later Reset keeps it.
        property.life.initialValue = property.life.value;
        // Yields 1, 2 or 3; speed and fps scale together, but only their current values change,
        // not their initial values.
        int speedMultiple = UnityEngine.Random.Range(1, 4);
        property.speed.SetValueByMultiple(speedMultiple);
        property.fps.SetValueByMultiple(speedMultiple);
    }

    void InitZombieStatus()
    {
        SetZombieStatusPosition();
    }

    public void ChangeProperty(float deltaValue,ZombieProperty zombieProperty)
    {
        property = zombieProperty;
        // A deltaValue of 0.2 scales the given property by 1.2.
        property.SetValueByMultiple(1+deltaValue);
        ResetData();
    }

    /// <summary>
    /// Only raises delegateOnActiveFlase; nothing is destroyed here.
    /// </summary>
    public void Destroy()
    {
        if (delegateOnActiveFlase != null)
        {
            delegateOnActiveFlase();
        }
    }

    public void SetAction(ZombieAction action)
    {
        // Other ZombieAction values do nothing.
        switch (action)
        {
            case ZombieAction.Pause:
                if (delegatePause!=null)
                {
                    delegatePause();
                }
                break;
            case ZombieAction.Resume:
                if (delegateResume != null)
                {
                    delegateResume();
                }
                break;
            case ZombieAction.Stop:
                if (delegateStop != null)
                {
                    delegateStop();
                }
                break;
        }
    }

    public void Pause()
    {
        gafMovieClip.pause();
        speciality.pause = true;
        // With speed at zero, Move forwards 0; Resume brings speed back to its initial value
        // through Reset.
        property.speed.value = 0;
    }

    public void Resume()
    {
        gafMovieClip.play();
        speciality.pause = false;
        
        property.speed.Reset();
    }

    /// <summary>
    /// Unlike Pause, this leaves speciality.pause unchanged.
    /// </summary>
    public void Stop()
    {
        gafMovieClip.stop();
        property.speed.value = 0;
    }

    public void Hurt(float hurt,BeAttackType beAttackType,HurtSource hurtSource = HurtSource.Others)
    {
        // Dead zombies ignore further hits.
        if (_zombieStatus == DEAD)
            return;

        //hit sound
        if (SoundManager.lastZombieHitTime > 0.3f)
        {
            if (beAttackType == BeAttackType.Laser || beAttackType == BeAttackType.Flame)
            {
                SoundManager.GetInstance().Play("hit_zombie_laser", 1f);
            }
            else
            {
                SoundManager.GetInstance().Play("hit_zombie_1", 1f);
            }
            // Resetting the timer lets at most one hit sound through per 0.3 of lastZombieHitTime.
            SoundManager.lastZombieHitTime = 0;
        }

        // The life check below runs after this handler, so it sees any change the handler makes to
        // life.
        if (delegateHurt != null)        
        {
            delegateHurt(hurt,beAttackType);
        }

        //if zombie dead
        if (property.life.value <= 0)
        {
            // Hurt never marks the zombie DEAD; only Dead does that.
            ComboViewer.GetInstance().ShowCombo((GunCategory)_beAttackType);
            // Only gun kills count toward the kills by gun and their achievements.
            if (hurtSource == HurtSource.Gun)
            {
                // The counter is indexed by the numeric value of this call's beAttackType.
                NoticeAndActivityData.killZombieAmountByGun[(int)beAttackType]++;

                if (beAttackType == BeAttackType.Flame)
                {
                    UserInformation.AddAchievement(AchievementType.KillZombieByFlame , 1);
                }
                else if (beAttackType == BeAttackType.Laser)
                {
                    UserInformation.AddAchievement(AchievementType.KillZombieByLaser , 1);
                }
            }
        }
    }
    /// <summary>
    /// Tints the clip red for 0.3 seconds unless skill time is active.
    /// </summary>
    IEnumerator ChangeColor()
    {
        if (!ComboViewer.duringSkillTime)
        {
            gafMovieClip.SetRedColor(true);
            yield return new WaitForSeconds(0.3f);
            gafMovieClip.SetRedColor(false);
        }
    }

    public void ResetData()
    {
        property.Reset();
        // The cast to uint drops any fraction, so 24.9 fps becomes 24.
        gafMovieClip.settings.targetFPS = (uint)property.fps.value;

    }

    public void Dead(BeAttackType type)
    {
        _zombieStatus = DEAD;
        if (delegateDead != null)
        {
            delegateDead(type);
        }
    }

    public void Move()
    {
        if (_zombieStatus != DEAD)
        {
            // Speed goes out every frame from Update, but only while not dead and while
            // speciality.needAstar is true.
            if (delegateMove != null && speciality.needAstar)
            {
                delegateMove(property.speed.value);
            }
        }
    }

    public void Attack(ZombieDirection direction)
    {
        // The status is set before the delegate runs, so handlers already see ATTACK.
        _zombieStatus = ATTACK;
        if (delegateAttack != null)
        {
            delegateAttack(direction);
        }
    }

    public float offset
    {
        get
        {
            return _offset;
        }
        set
        {
            _offset = value;
        }
    }

    public BeAttackType beAttackType
    {
        get
        {
            return _beAttackType;
        }
        set
        {
            _beAttackType = value;
        }
    }

    private BeAttackType _beAttackType;
    private List<BonusGift> _gifts;
    private bool _localScaleChange;

    public bool localScaleChange
    {
        get
        {
            return _localScaleChange;
        }
        set
        {
            _localScaleChange = value;
        }
    }

    public Obstacle targetObstacle
    {
        get
        {
            return _targetObstacle;
        }
        set
        {
            _targetObstacle = value;
        }
    }

    public void LoopAttack()
    {
        if (delegateAttackAnimation != null)
        {
            delegateAttackAnimation(_attackFront);
        }
    }

    /// <summary>
    /// Movement is forwarded before the per-frame hook runs.
    /// </summary>
    void Update()
    {
        Move();
        if (delegateUpdate != null)
        {
            delegateUpdate();
        }
    }

    private GameObject zombieSoul;
    private void SetZombieStatusPosition()
    {

    }
}
