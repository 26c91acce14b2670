/*
 * Makes a zombie switch between visible and hidden on a timer. Each frame Update calls
 * InvisibleControl. Unless onInvisibleControl returns true, it alternates InVisible and Visible,
 * each firing once 3 seconds have passed since the last switch. Going hidden makes the zombie
 * unattackable, plays a front or side sequence chosen by directionDown, and turns the mesh off
 * when that sequence ends. Coming back turns the mesh on, plays the reverse sequence, then
 * restores attacks and a walk sequence. _changeSequence, read through changeSequence, stays true
 * from going hidden until the walk sequence resumes. Both callbacks are invoked without null
 * checks, so the caller must set them before the first Update.
 */
using System;
using UnityEngine;

public class DodgeComponent:MonoBehaviour
{
    private const float INVISIBLE_TIME = 3;
    private const float UN_INVISIBLE_TIME = 3;
    private Zombie _zombie;
    private SpriteAnimation _spriteAnimation;
    private MeshRenderer _meshRenderer;
    private float _time;
    private bool _invisibleStatus;//true 为隐身状态，false为显示状态
    private bool _changeSequence;
    private string _sequenceName;
    public Func<bool> onInvisibleControl;
    public Func<bool> directionDown;

    /// <summary>
    /// Adds the component to the zombie's object and removes it when the zombie's deactivate
    /// delegate fires. Init then leaves the zombie attackable, with the timer starting now.
    /// </summary>
    public static DodgeComponent AttachedTo(Zombie zombie)
    {

        DodgeComponent ret = zombie.gameObject.AddComponent<DodgeComponent>();
        zombie.delegateOnActiveFlase += () =>
        {
            Destroy(ret);
        };
        ret.Init();
        return ret;
    }


    private void Init()
    {
        zombie.speciality.canBeAttacked = true;
        // Starting the timer here means the first hide comes at least 3 seconds after attaching.
        _time = Time.time;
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

    private MeshRenderer meshRenderer
    {
        get
        {
            if (_meshRenderer == null)
            {
                _meshRenderer = GetComponent<MeshRenderer>();
            }
            return _meshRenderer;
        }
    }


    private void Destroy()
    {

    }


    public bool changeSequence()
    {
        return _changeSequence;
    }

    private void InVisible()
    {
        // Example: with the last switch at 10.0 s, the hide fires on the first frame where
        // Time.time >= 13.0. The timer then restarts from that frame's time, not from 13.0.
        if (Time.time - _time >= INVISIBLE_TIME)
        {
            _time = Time.time;
            _invisibleStatus = true;
            zombie.speciality.canBeAttacked = false;
            if (directionDown())
            {
                _sequenceName = "Invisible_front";
            }
            else
            {
                _sequenceName = "Invisible_side";
            }
            spriteAnimation.Play(_sequenceName);
            _changeSequence = true;
            // This replaces any earlier end handler. The mesh goes off only if the ended sequence
            // is the one just chosen and the override is off, so an override that starts mid-fade
            // keeps the zombie drawn.
            spriteAnimation.delegateSequenceEnd = (string name) =>
            {
                if (!onInvisibleControl() && name == _sequenceName)
                {
                    meshRenderer.enabled = false;
                }
            };
        }
    }

    private void Visible()
    {
        if (Time.time - _time >= UN_INVISIBLE_TIME)
        {
            _time = Time.time;
            _invisibleStatus = false;
            // Turning the mesh on before the reverse sequence starts lets that sequence be seen.
            meshRenderer.enabled = true;
            if (directionDown())
            {
                _sequenceName = "UnInvisible_front";
            }
            else
            {
                _sequenceName = "UnInvisible_side";
            }
            spriteAnimation.Play(_sequenceName);
            spriteAnimation.delegateSequenceEnd = (string name) =>
            {
                // Attacks are restored on any sequence end, even one whose name does not match
                // _sequenceName.
                zombie.speciality.canBeAttacked = true;
                if (!onInvisibleControl() && name == _sequenceName)
                {
                    if (directionDown())
                    {
                        spriteAnimation.Play("Walk_front");
                    }
                    else
                    {
                        spriteAnimation.Play("Walk_side");
                    }
                    _changeSequence = false; 
                }   
            }; 
        }
    }

    /// <summary>
    /// ddd is not read. While the override holds, the zombie stays attackable and drawn but _time
    /// is not reset, so when the override ends a switch happens at once if 3 seconds have passed.
    /// </summary>
    private void InvisibleControl(float ddd)
    {
        if (onInvisibleControl())
        {
            zombie.speciality.canBeAttacked = true;
            if (!meshRenderer.enabled)
            {
                meshRenderer.enabled = true;
            }
            return;
        }
        if (!_invisibleStatus)
        {
            InVisible();
        }
        else
        {
            Visible();
        }
    }

    void Update()
    { 
        InvisibleControl(INVISIBLE_TIME);
    }
}
