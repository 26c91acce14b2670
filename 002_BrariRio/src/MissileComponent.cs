/*
 * Drives a missile-launching zombie. On attach it tweens the zombie in a straight line to a random
 * point near the top of the field, then loops a ready, wait and fire animation cycle that spawns a
 * missile on one frame. Init picks the target and facing and starts the iTween move. EndOfItween,
 * which iTween calls on arrival, wires the sprite animation's end and middle callbacks. Wait and
 * ZombieStop pause the animation between stages. OnDestroy unhooks the middle callback and stops
 * the tween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MissileComponent : MonoBehaviour
{

    private List<Vector3> _positions;
    private int _positionIndex;
    private Vector3 _missilePositionSide = new Vector3(38.5f,2.5f,-1f);
    private Vector3 _missilePositionFront = new Vector3(4, -16, -1);

    private int _direction;

    private int _count = 0;

    private Zombie _zombie;
    private SpriteAnimation _spriteAnimation;

    public static MissileComponent AttachToZombie(Zombie zombie)
    {
        MissileComponent ret = zombie.gameObject.AddComponent<MissileComponent>();

        zombie.delegateOnActiveFlase += delegate { Destroy(ret); };

        ret.Init();

        return ret;
    }

    private void OnDestroy()
    {
        spriteAnimation.delegateSequenceMiddle -= MiddleAction;
        iTween.Stop(gameObject);
    }

    private void Init()
    {
        _count = 0;
        // The value is in 0..14 and is passed to every missile this zombie fires, so they all
        // share it.
        _positionIndex = UnityEngine.Random.Range(0, 15);
        // With integer Random.Range the target x lies in -300..299 and y in 160..179.
        Vector3 toPosition = new Vector3(UnityEngine.Random.Range(-300, 300), UnityEngine.Random.Range(160, 180), -10);

        spriteAnimation.Play("Walk_side", SpriteAnimation.PlayMode.Once);

        // Facing follows the target. E.g. a zombie at x=50 with a target at x=-100 gets _direction
        // -1, a mirrored sprite and localScaleChange true.
        if (zombie.Position.x <= toPosition.x)
        {
            _direction = 1;
        }
        else
        {
            _direction = -1;
        }
        transform.localScale = new Vector3(_direction, 1, 1);

        if (_direction > 0)
        {
            zombie.localScaleChange = false;
        }
        else
        {
            zombie.localScaleChange = true;
        }

        // The speed is the zombie's speed times the deltaTime of the frame Init runs in times
        // 2000. oncomplete names EndOfItween, which iTween invokes by name on this GameObject.
        iTween.MoveTo(gameObject, iTween.Hash(
                                 "position", toPosition,
                                 "easetype", iTween.EaseType.linear,
                                 "speed", zombie.property.speed.value * Time.deltaTime * 2000,
                                 "oncomplete", "EndOfItween"
                                 ));
    }

    private void EndOfItween()
    {
        spriteAnimation.Play("Attack_front_ready", SpriteAnimation.PlayMode.Once);
        // Assigned with =, so any earlier end handler is replaced. When the ready sequence ends,
        // Wait pauses 0.4 s and plays the fire sequence. When the fire sequence ends, ZombieStop
        // holds the animation for 2 s plus any pause.
        spriteAnimation.delegateSequenceEnd = delegate (string name)
        {
            if (name == "Attack_front_ready")
            {
                StartCoroutine("Wait");
            }

            if (name == "Attack_front")
            {
                StartCoroutine("ZombieStop");
            }
        };

        // OnDestroy removes this subscription so the destroyed component is no longer called.
        spriteAnimation.delegateSequenceMiddle += MiddleAction;
    }

    private void MiddleAction(int index)
    {
        // Only frame index 1 of the fire sequence launches, so each play of it creates one
        // missile.
        if (spriteAnimation.currentSequenceName == "Attack_front" && index == 1)
        {
            CreateMissile();
        }
    }

    private IEnumerator ZombieStop()
    {
        spriteAnimation.Stop();
        yield return new WaitForSeconds(2f);
        // yield return true waits one frame, so the animation stays stopped, rechecked every
        // frame, while the zombie's pause flag is set.
        while (zombie.speciality.pause){
            yield return true;
        }

        spriteAnimation.Play();
    }

    private IEnumerator Wait()
    {
        spriteAnimation.Stop();
        yield return new WaitForSeconds(0.40f);

        spriteAnimation.Play("Attack_front", SpriteAnimation.PlayMode.Once);
    }

    private void CreateMissile()
    {
        GameObject missile = ZombieFactory.instance.CreateMissileFront();
        // Offset by _missilePositionFront (4, -16, -1) from the zombie's position so the missile
        // starts at the launcher.
        missile.transform.position = new Vector3(zombie.transform.position.x, zombie.transform.position.y, zombie.transform.position.z) + _missilePositionFront;
        missile.GetComponent<ZombieMissile>().Init(_positionIndex);

        // Added to the manager's missile list so it is tracked with the other zombie missiles.
        ZombieSystemManager.instance.zombieMissleList.Add(missile.GetComponent<ZombieMissile>());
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

    private List<Vector3> positions
    {
        get
        {
            if (_positions == null)
            {
                _positions = new List<Vector3>();
                for (var i = 0; i < 15; i++)
                {
                    // Fifteen points spaced 50 apart, from x=-300 to x=400, each with a random y
                    // in 160..179.
                    _positions.Add(new Vector3(-300 + 50 * i, UnityEngine.Random.Range(160, 180), -10));
                }
            }
            return _positions;
        }
    }

    private SpriteAnimation spriteAnimation
    {
        get
        {
            if (_spriteAnimation == null)
            {
                _spriteAnimation = GetComponent<SpriteAnimation>();
            }
            return _spriteAnimation;
        }
    }
}
