/*
 * Runs one boss fight as a state machine driven by coroutines and GAF clip callbacks. Awake loads
 * the stats for the current task, and BossShow then reveals the body and starts the appear clip.
 * After that, the end-of-clip callbacks set in InitStatus move the boss between idle, lift,
 * attack, hit, down, breath and recover. While idle, StatusControl picks the next move every two
 * seconds, and liftControl settles each raised hand using the hit counters that Hurt updates. Both
 * coroutines, the callbacks and Hurt share _status, the hit counters, _attackGroundCount, i and j,
 * and each state method pairs a SetSequence call with its _status value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GAF.Core;
using System;


public class Boss0 : BaseMonoBehaviour
{


    /// <summary>
    /// State codes stored in _status. The default int value 0 is APPEAR, so StatusControl only
    /// polls until the appear clip ends.
    /// </summary>
    const int APPEAR = 0;
    const int IDLE = 1;
    const int LIFT_LEFT = 2;
    const int HIT_LEFT = 3;
    const int ATTACK_LEFT = 4;
    const int LIFT_RIGHT = 5;
    const int HIT_RIGHT = 6;
    const int ATTACK_RIGHT = 7;
    const int DOWN = 8;
    const int BREATH = 9;
    const int RECOVER = 10;
    const int DEAD = 11;

    /// <summary>
    /// Seconds a lifted hand waits before liftControl settles it, unless the head count has already
    /// reached N1.
    /// </summary>
    const float LIFT_TIME = 2f;

    /// <summary>
    /// Replaced by InitPorperty: D2 scales the damage heroHurt deals, N1 is the idle head-hit count
    /// that triggers a quick attack chain, and N2 plus j is the hit count that knocks a lifted hand
    /// back.
    /// </summary>
    private int D1 = 1;
    private int D2 = 100;
    private int N1 = 1;
    private int N2 = 1;

    /// <summary>
    /// Sequence names that SetSequence applies to both body halves; InitStatus and liftControl
    /// compare clip names against these strings.
    /// </summary>
    private string appear = "appear";
    private string idle = "idle";
    private string liftLeft = "lift_left";
    private string hitLeft = "hit_left";
    private string attackLeft = "attack_left";
    private string liftRight = "lift_right";
    private string hitRight = "hit_right";
    private string attackRight = "attack_right";
    private string down = "down";
    private string breath = "breath";
    private string recover = "recover";


    /// <summary>
    /// Marks which part was struck last; isCollision or Hurt sets it, and Hurt reads it to pick the
    /// damage factor and the counters.
    /// </summary>
    const int BE_ATTACK_HEAD = 1;
    const int BE_ATTACK_HAND_LEFT = 2;
    const int BE_ATTACK_HAND_RIGHT = 3;

    private int _status;

    private int _beAttackPosition;

    /// <summary>
    /// Replaced by the boss data in InitPorperty during Awake; _life can fall below zero because
    /// Hurt does not clamp it.
    /// </summary>
    private float _life = 1000;
    private float _maxLife = 1000;

    /// <summary>
    /// Set to 0 in Awake and Dead, and to 3 when the appear clip ends.
    /// </summary>
    public int bossPositionCount;

    private GAFMovieClip _bodyUp;

    private GAFMovieClip _bodyDown;

    private GAFMovieClip _dead0;
    private GAFMovieClip _dead1;
    private BossExplosion _endExplosion;

    private Rectangle _head;

    /// <summary>
    /// Snapshot of the head and hand positions taken once in InitBeAttackPositions, whereas
    /// TargetPostion reads live positions.
    /// </summary>
    private List<Vector3> _beAttackPositions;

    public List<Vector3> beAttackPositions
    {
        get
        {
            if (_beAttackPositions == null)
            {
                _beAttackPositions = new List<Vector3>();
            }

            return _beAttackPositions;
        }
    }

    /// <summary>
    /// This and the other lazy getters find a child by a fixed hierarchy path on first use and
    /// cache it. If a path no longer matches, Find returns null and the GetComponent or gameObject
    /// call throws.
    /// </summary>
    private Rectangle head
    {
        get
        {
            if (_head == null)
            {
                _head = this.transform.Find("boss_0_up/11_68/Head").GetComponent<Rectangle>();
            }

            return _head;
        }
    }

    private GameObject _headWrapper;
    private GameObject headWrapper
    {
        get
        {
            if (_headWrapper == null)
            {
                _headWrapper = transform.Find("boss_0_up/11_68").gameObject;
            }

            return _headWrapper;
        }
    }

    private Rectangle _leftHand;

    private Rectangle leftHand
    {
        get
        {
            if (_leftHand == null)
            {
                _leftHand = this.transform.Find("boss_0_up/5_62/LeftHand").GetComponent<Rectangle>();
            }

            return _leftHand;
        }
    }

    private Rectangle _rightHand;

    private Rectangle rightHand
    {
        get
        {
            if (_rightHand == null)
            {
                _rightHand = this.transform.Find("boss_0_up/4_61/RightHand").GetComponent<Rectangle>();
            }

            return _rightHand;
        }
    }

    private GAFMovieClip bodyUp
    {
        get
        {
            if (_bodyUp == null)
            {
                _bodyUp = transform.Find("boss_0_up").GetComponent<GAFMovieClip>();
            }

            return _bodyUp;
        }
    }

    private GAFMovieClip bodyDown
    {
        get
        {
            if (_bodyDown == null)
            {
                _bodyDown = transform.Find("boss_0_down").GetComponent<GAFMovieClip>();
            }

            return _bodyDown;
        }
    }

    private GAFMovieClip _hurtHead;

    private GAFMovieClip hurtHead
    {
        get
        {
            if (_hurtHead == null)
            {
                _hurtHead = transform.Find("boss_0_hurt_head").GetComponent<GAFMovieClip>();
            }

            return _hurtHead;
        }
    }
    private GAFMovieClip dead0
    {
        get
        {
            if (_dead0 == null)
            {
                _dead0 = transform.Find("boss0_dead_0").GetComponent<GAFMovieClip>();
            }

            return _dead0;
        }
    }
    private GAFMovieClip dead1
    {
        get
        {
            if (_dead1 == null)
            {
                _dead1 = transform.Find("boss0_dead_1").GetComponent<GAFMovieClip>();
            }

            return _dead1;
        }
    }
    private GAFMovieClip _hurtHand;

    private GAFMovieClip hurtHand
    {
        get
        {
            if (_hurtHand == null)
            {
                _hurtHand = transform.Find("boss_0_hurt_hand").GetComponent<GAFMovieClip>();
            }

            return _hurtHand;
        }
    }

    /// <summary>
    /// Aim marker that Lift reparents under the lifted hand; it is shown only while head hits are
    /// below N1.
    /// </summary>
    private GameObject _sight;

    private GameObject sight
    {
        get
        {
            if (_sight == null)
            {
                _sight = transform.Find("sight").gameObject;
            }

            return _sight;
        }
    }



    /// <summary>
    /// Init runs first, so the position snapshot is taken before the boss is moved at the end of
    /// Awake. StatusControl and liftControl loop until GameFlag.isGameOver.
    /// </summary>
    private void Awake()
    {

        bossPositionCount = 0;

        Init();

        bodyUp.gameObject.SetActive(false);
        bodyDown.gameObject.SetActive(false);
        dead0.gameObject.SetActive(false);
        dead1.gameObject.SetActive(false);

        StartCoroutine("BossShow");

        StartCoroutine("StatusControl");

        StartCoroutine("liftControl");

        gameObject.transform.position = new Vector3(-20, -50, 50);
    }

    /// <summary>
    /// The boss stays hidden for 2.3 s in total: 0.5 s before the sound, then 1.8 s before both
    /// halves appear and Appear starts.
    /// </summary>
    IEnumerator BossShow()
    {
        yield return new WaitForSeconds(0.5f);
        SoundManager.GetInstance().Play("boss0_appear", 1f);

        yield return new WaitForSeconds(1.8f);

        bodyUp.gameObject.SetActive(true);
        bodyDown.gameObject.SetActive(true);

        Appear();
    }


    bool _liftLeft = true;

    /// <summary>
    /// Offset added to N2 for the hand threshold in liftControl; it starts at 1 and Breath raises
    /// it by one. With N2 = 1, two hits knock a hand back at first and three after the first
    /// breath.
    /// </summary>
    int j = 1;

    /// <summary>
    /// Stores the positions at indices 0, 1 and 2 (head, left hand, right hand), the same index
    /// order TargetPostion and Hurt use.
    /// </summary>
    void InitBeAttackPositions()
    {
        Vector3 _headPosition = head.transform.position;
        Vector3 _leftHandPosition = leftHand.transform.position;
        Vector3 _rightHandPosition = rightHand.transform.position;

        beAttackPositions.Add(_headPosition);
        beAttackPositions.Add(_leftHandPosition);
        beAttackPositions.Add(_rightHandPosition);

        beAttackPositions[0] = head.transform.position;
        beAttackPositions[1] = leftHand.transform.position;
    }

    /// <summary>
    /// Live world position for index 0 (head), 1 (left hand) or 2 (right hand); any other index
    /// gives Vector3.zero.
    /// </summary>
    public Vector3 TargetPostion(int i)
    {
        switch (i)
        {
            case 0:
                return head.transform.position;
            case 1:
                return leftHand.transform.position;
            case 2:
                return rightHand.transform.position;
            default:
                return Vector3.zero;
        }
    }

    /// <summary>
    /// Tests the point against boxes centred on each part with half its Size on each side, in the
    /// order head, left hand, right hand, and records the first match. Bounds are strict and only x
    /// and y are compared: with the head at x = 0 and Size.x = 4, x = 1.9 hits and x = 2 misses.
    /// </summary>
    public bool isCollision(Vector2 position)
    {

        if (head.transform.position.x - head.Size.x / 2 < position.x)
        {
            if (head.transform.position.x + head.Size.x / 2 > position.x)
            {
                if (head.transform.position.y - head.Size.y / 2 < position.y)
                {
                    if (head.transform.position.y + head.Size.y / 2 > position.y)
                    {
                        _beAttackPosition = BE_ATTACK_HEAD;
                        return true;
                    }
                }
            }

        }

        if (leftHand.transform.position.x - leftHand.Size.x / 2 < position.x)
        {
            if (leftHand.transform.position.x + leftHand.Size.x / 2 > position.x)
            {
                if (leftHand.transform.position.y - leftHand.Size.y / 2 < position.y)
                {
                    if (leftHand.transform.position.y + leftHand.Size.y / 2 > position.y)
                    {
                        _beAttackPosition = BE_ATTACK_HAND_LEFT;
                        return true;
                    }
                }
            }

        }

        if (rightHand.transform.position.x - rightHand.Size.x / 2 < position.x)
        {
            if (rightHand.transform.position.x + rightHand.Size.x / 2 > position.x)
            {
                if (rightHand.transform.position.y - rightHand.Size.y / 2 < position.y)
                {
                    if (rightHand.transform.position.y + rightHand.Size.y / 2 > position.y)
                    {
                        _beAttackPosition = BE_ATTACK_HAND_RIGHT;
                        return true;
                    }
                }
            }

        }


        return false;
    }

    /// <summary>
    /// Counts loop ends of the breath clip; the fourth one triggers Recover.
    /// </summary>
    private int _breathCount = 0;

    /// <summary>
    /// Hit counters for the current phase, all cleared in Idle.
    /// </summary>
    private int _beAttackCountInHead = 0;
    private int _beAttackLeftHand = 0;
    private int _beAttackRightHand = 0;

    /// <summary>
    /// Idle sets this to 2. When an attack clip ends with a value below 1, the boss lifts the other
    /// hand for a follow-up attack and the value goes up by one.
    /// </summary>
    private int _attackGroundCount = 0;

    /// <summary>
    /// Index 0 is the head, 1 the left hand and 2 the right hand; any other index keeps the part
    /// recorded by the last isCollision. Hit effects play only when the struck part is exposed: the
    /// head while breathing, or a hand while that same hand is lifted.
    /// </summary>
    public void Hurt(float damage, int index)
    {
        switch (index)
        {
            case 0:
                _beAttackPosition = BE_ATTACK_HEAD;
                if (_status == BREATH)
                {
                    // Reparents the single head effect onto the head and restarts it at frame 0;
                    // InitEffect made it hide itself when it ends.
                    hurtHead.transform.parent = head.transform;
                    hurtHead.transform.localPosition = new Vector3(0, 0, -10);
                    hurtHead.gameObject.SetActive(true);
                    hurtHead.gotoAndPlay(0);
                }
                break;
            case 1:
                _beAttackPosition = BE_ATTACK_HAND_LEFT;
                if (_status == LIFT_LEFT)
                {
                    // One hand effect serves both hands, so a hit on the other hand moves it there
                    // and restarts it.
                    hurtHand.transform.parent = leftHand.transform;
                    hurtHand.transform.localPosition = new Vector3(0, 0, -100);
                    hurtHand.gameObject.SetActive(true);
                    hurtHand.gotoAndPlay(0);
                }
                break;
            case 2:
                _beAttackPosition = BE_ATTACK_HAND_RIGHT;
                if (_status == LIFT_RIGHT)
                {
                    hurtHand.transform.parent = rightHand.transform;
                    hurtHand.transform.localPosition = new Vector3(0, 0, -100);
                    hurtHand.gameObject.SetActive(true);
                    hurtHand.gotoAndPlay(0);
                }
                break;
        }

        // Reaching N1 head hits while idle clears the 2 that Idle set. The next attack then chains
        // into a second attack on the opposite hand before the boss returns to idle.
        if (_status == IDLE && _beAttackPosition == BE_ATTACK_HEAD)
        {
            _beAttackCountInHead++;

            if (_beAttackCountInHead >= N1)
            {
                if (_attackGroundCount == 2)
                {
                    _attackGroundCount = 0;
                }



            }




        }

        // When idle, hand hits count in full and head hits at half. Down, breath and recover take
        // triple damage, and every other state takes full damage. Example: 10 damage to the head
        // is 5 while idle and 30 while breathing.
        if (_status == IDLE)
        {
            if (_beAttackPosition == BE_ATTACK_HAND_LEFT)
            {
                _life -= damage;
            }
            else if (_beAttackPosition == BE_ATTACK_HAND_RIGHT)
            {
                // Right-hand hits taken while idle are counted as well. Lift does not reset this
                // counter, so they add toward the knock-back threshold of a following right lift.
                _beAttackRightHand++;
                _life -= damage;

            }
            else
            {
                _life -= damage * 0.5f;
            }
        }
        else if (_status == DOWN || _status == BREATH || _status == RECOVER)
        {
            _life -= damage * 3;
        }
        else
        {
            _life -= damage;
        }



        // Only hits on the hand that is currently lifted count toward its knock-back threshold.
        if (_status == LIFT_LEFT && _beAttackPosition == BE_ATTACK_HAND_LEFT)
        {
            _beAttackLeftHand++;
        }

        if (_status == LIFT_RIGHT && _beAttackPosition == BE_ATTACK_HAND_RIGHT)
        {
            _beAttackRightHand++;
        }

        // The first hit at zero life or below starts Dead; later hits do not start it again.
        if (_life <= 0 && _status != DEAD)
        {
            StartCoroutine("Dead");
        }


    }

    /// <summary>
    /// Can be negative after the killing blow, because _life is not clamped.
    /// </summary>
    public float GetLifePercent()
    {
        return _life / _maxLife;
    }
    /// <summary>
    /// dead0 hides the body when its clip ends. dead1 starts 0.9 s later, and when it ends it
    /// deactivates the boss, sets bossDestroy and stops the looping death sound.
    /// </summary>
    IEnumerator Dead()
    {
        SoundManager.GetInstance().PlayLoop("boss0_dead", 1f);
        NoticeAndActivityData.killZombieTotalAmount++;

        _status = DEAD;
        bossPositionCount =0;
        bodyUp.stop();
        bodyDown.stop();
        dead0.gameObject.SetActive(true);
        dead0.play();
        dead0.delegateOnceEnd = (obj) =>
        {
            dead0.gameObject.SetActive(false);
            bodyUp.gameObject.SetActive(false);
            bodyDown.gameObject.SetActive(false);
        };

        yield return new WaitForSeconds(0.9f);

        dead1.gameObject.SetActive(true);
        dead1.play();
        dead1.delegateOnceEnd = (obj) =>
        {
            dead1.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
            GameFlag.bossDestroy = true;
            SoundManager.GetInstance().StopLoop();
        };



    }
    /// <summary>
    /// Stats from BossData for GameGlobal.currentTaskID come first, then the clip callbacks, the
    /// position snapshot and the effect setup.
    /// </summary>
    public void Init()
    {
        InitPorperty(BossData.bossData[GameGlobal.currentTaskID]);
        InitStatus();
        InitBeAttackPositions();
        InitEffect();
    }

    /// <summary>
    /// Sets both _life and _maxLife from property.life, so GetLifePercent starts at 1.
    /// </summary>
    public void InitPorperty(BossProperty property)
    {
        D1 = (int)property.D1;
        D2 = (int)property.D2;
        N1 = (int)property.N1;
        N2 = (int)property.N2;
        _life = property.life;
        _maxLife = property.life;
    }
    /// <summary>
    /// Each hurt clip plays once and hides itself when it ends, so Hurt only has to show it and
    /// restart it.
    /// </summary>
    private void InitEffect()
    {

        hurtHand.gameObject.SetActive(false);
        hurtHand.setAnimationWrapMode(GAFWrapMode.Once);
        hurtHand.delegateOnceEnd = (obj) =>
        {
            hurtHand.gameObject.SetActive(false);
        };

        hurtHead.gameObject.SetActive(false);
        hurtHead.setAnimationWrapMode(GAFWrapMode.Once);
        hurtHead.delegateOnceEnd = (obj) =>
        {
            hurtHead.gameObject.SetActive(false);
        };


        sight.SetActive(false);
    }


    /// <summary>
    /// On each frame where the upper body shows a lift sequence, it waits LIFT_TIME (or one frame
    /// if head hits reached N1). It then attacks with that hand, or plays the hit clip if the
    /// lifted hand took N2 + j hits. Example with N2 = 1 and j = 1: two left-hand hits during the
    /// wait give BeHit(true), one gives Attack(true).
    /// </summary>
    IEnumerator liftControl()
    {
        while (!GameFlag.isGameOver)
        {
            if (bodyUp != null && bodyUp.currentSequence != null)
            {


                if (bodyUp.currentSequence.name.Equals(liftLeft))
                {
                    if (_beAttackCountInHead >= N1)
                    {
                        yield return true;
                    }
                    else
                    {
                        yield return new WaitForSeconds(LIFT_TIME);
                    }

                    // A reached head threshold takes priority, so the boss attacks even when the
                    // hand threshold is also met.
                    if (_beAttackCountInHead >= N1)
                    {
                        Attack(true);
                    }
                    else if (_beAttackLeftHand >= N2 + j)
                    {
                        BeHit(true);
                    }
                    else
                    {
                        Attack(true);
                    }
                    // Hides the aim marker once the lift is settled either way.
                    sight.SetActive(false);
                }

                if (bodyUp.currentSequence.name.Equals(liftRight))
                {
                    if (_beAttackCountInHead >= N1)
                    {
                        yield return true;
                    }
                    else
                    {
                        yield return new WaitForSeconds(LIFT_TIME);
                    }

                    if (_beAttackCountInHead >= N1)
                    {
                        Attack(false);
                    }
                    else if (_beAttackRightHand >= N2 + j)
                    {
                        BeHit(false);
                    }
                    else
                    {
                        Attack(false);
                    }
                    sight.SetActive(false);
                }

                // Yields one frame per pass, so the sequence name is checked every frame.
                yield return true;
            }
            else
            {
                // Reached only when the body clip or its current sequence is missing; the failure
                // flag ends the battle, and isGameOver then ends this loop.
                GameFlag.gameFailed = true;
            }
        }
    }

    /// <summary>
    /// Wires the upper body's clip callbacks, which drive the transitions that follow a clip:
    /// appear to idle, attack to a follow-up lift or idle, hit or recover to idle, and down to
    /// breath.
    /// </summary>
    private void InitStatus()
    {
        bodyUp.delegateOnceEnd = (name) =>
        {
            if (name.Equals(appear))
            {
                bossPositionCount = 3;
                Idle();
            }


            // With _attackGroundCount at 0, the ending attack lifts the opposite hand (a right
            // lift follows attack_left) and the count goes up. At 1 or 2 the boss goes idle.
            if (name.Equals(attackLeft) || name.Equals(attackRight))
            {
                if (_attackGroundCount < 1)
                {
                    Lift(!name.Equals(attackLeft));
                    _attackGroundCount++;
                }
                else
                {
                    Idle();
                }
            }

            if (name.Equals(hitLeft) || name.Equals(hitRight) || name.Equals(recover))
            {
                Idle();
            }

            if (name.Equals(down))
            {
                Breath();
            }
        };

        // The breath clip loops, so this counter rises at each loop end; at the fourth end (4 > 3)
        // it resets, starts Recover and stops the breathing loop sound.
        bodyUp.delegateOneLoopEnd = (name) =>
        {
            if (name.Equals(breath))
            {
                _breathCount += 1;
                if (_breathCount > 3)
                {
                    _breathCount = 0;
                    Recover();

                    SoundManager.GetInstance().StopLoop();

                }

            }

        };
    }

    /// <summary>
    /// Number of idle decisions made; it selects Down and also raises the damage in heroHurt.
    /// </summary>
    int i = 0;
    /// <summary>
    /// While idle, waits 2 s and then chooses a right lift if head hits reached N1. Otherwise it
    /// chooses Down when i % 5 == 4 (the 5th, 10th and later decisions), or a random side with
    /// equal odds. In other states it polls every 0.1 s.
    /// </summary>
    IEnumerator StatusControl()
    {
        while (!GameFlag.isGameOver)
        {
            if (_status == IDLE)
            {
                yield return new WaitForSeconds(2f);
                if (_beAttackCountInHead >= N1)
                {
                    Lift(false);
                }
                else if (i % 5 == 4)
                {
                    Down();
                }



                else
                {
                    int direction = (UnityEngine.Random.value > 0.5f) ? 1 : 2;
                    if (direction == 1)
                    {
                        Lift(false);
                    }
                    else
                    {
                        Lift(true);
                    }

                }

                i++;
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
    
    /// <summary>
    /// Ignored once dead; it sets the same wrap mode and sequence on both halves so the upper and
    /// lower body stay in step.
    /// </summary>
    private void SetSequence(string name, GAFWrapMode mode)
    {
        if (_status == DEAD)
        {
            return;
        }


        bodyUp.settings.wrapMode = mode;
        bodyDown.settings.wrapMode = mode;
        bodyUp.setSequence(name, true);
        bodyDown.setSequence(name, true);
    }

    public void Appear()
    {
        SetSequence(appear, GAFWrapMode.Once);
        _status = APPEAR;

        MusicManager.GetInstance().PlayBossMusic();
    }

    /// <summary>
    /// Damages the hero 0.2 s after the attack starts, through heroHurt.
    /// </summary>
    public void Attack(bool isLeft)
    {
        if (_status == DEAD)
        {
            return;
        }

        SoundManager.GetInstance().Play("boss0_attack", 1f);

        if (isLeft)
        {
            SetSequence(attackLeft, GAFWrapMode.Once);
            _status = ATTACK_LEFT;
        }
        else
        {
            SetSequence(attackRight, GAFWrapMode.Once);
            _status = ATTACK_RIGHT;
        }

        StartCoroutine("heroHurt");
    }

    /// <summary>
    /// Damage is D2 * (i + 10) / 10: with D2 = 100 it is 100 at i = 0 and 150 at i = 5. Nothing
    /// happens if the boss died during the delay.
    /// </summary>
    IEnumerator heroHurt()
    {
        yield return new WaitForSeconds(0.2f);
        if (_life > 0)
        {
            GamingUIControler.HeroHurt(D2 * (i + 10) / 10f);
        }
    }
    /// <summary>
    /// The hit clip plays once, and its end returns the boss to Idle through InitStatus.
    /// </summary>
    public void BeHit(bool isLeft)
    {

        if (isLeft)
        {
            SetSequence(hitLeft, GAFWrapMode.Once);
            _status = HIT_LEFT;
        }
        else
        {
            SetSequence(hitRight, GAFWrapMode.Once);
            _status = HIT_RIGHT;
        }
    }

    /// <summary>
    /// Moves the aim marker onto the lifted hand and starts the lift clip; liftControl watches the
    /// sequence name to settle it.
    /// </summary>
    public void Lift(bool isLeft)
    {
        GameFlag.bossHadFirstAttack = true;
        if (_beAttackCountInHead >= N1)
        {
            sight.SetActive(false);
        }
        else
        {
            sight.SetActive(true);
        }


        SoundManager.GetInstance().Play("boss0_breathe", 1f);
        if (isLeft)
        {

            sight.transform.parent = leftHand.transform;
            sight.transform.localPosition = new Vector3(0, 0, -10);
            SetSequence(liftLeft, GAFWrapMode.Once);
            _status = LIFT_LEFT;
        }
        else
        {
            sight.transform.parent = rightHand.transform;
            sight.transform.localPosition = new Vector3(0, 0, -10);
            SetSequence(liftRight, GAFWrapMode.Once);
            _status = LIFT_RIGHT;
        }
    }

    /// <summary>
    /// Raising j here makes the hand threshold in liftControl one higher for every later lift.
    /// </summary>
    public void Breath()
    {
        SoundManager.GetInstance().PlayLoop("boss0_breathe", 1f);

        SetSequence(breath, GAFWrapMode.Loop);
        j++;
        _status = BREATH;
    }

    /// <summary>
    /// Clears every hit counter and sets _attackGroundCount to 2, so an attack begun from idle
    /// returns to idle unless head hits reset the count.
    /// </summary>
    public void Idle()
    {
        _attackGroundCount = 2;

        _beAttackCountInHead = 0;
        _beAttackLeftHand = 0;
        _beAttackRightHand = 0;

        SetSequence(idle, GAFWrapMode.Loop);
        _status = IDLE;
    }

    public void Recover()
    {
        SetSequence(recover, GAFWrapMode.Once);
        _status = RECOVER;
    }

    /// <summary>
    /// When the down clip ends, it leads to Breath, where the head takes triple damage and shows
    /// hit effects.
    /// </summary>
    public void Down()
    {
        SetSequence(down, GAFWrapMode.Once);
        _status = DOWN;
    }

    private bool BeHitWhenAttack()
    {
        return true;
    }

    public void Show()
    {
        GameFlag.hadBoss = true;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stopping all coroutines also cancels any pending Dead or heroHurt timer.
    /// </summary>
    void OnDestroy()
    {

        this.gameObject.SetActive(false);
        this.StopAllCoroutines();
    }
}
