/*
 * Moves the boss's walking sprite left and right across the screen. Update first walks it right
 * until x passes -190. It then bounces it between x = -200 and 200, turning the animation, speed
 * sign and offsetX around at each edge. StopWalk only fires delegateActionOfStop, and Boss1 uses
 * that to switch to its attack sprite. Footstep sounds play on frames 2 and 6 of the walk
 * animation.
 */
using UnityEngine;
using System;

public class Boss1Walk : BaseMonoBehaviour {

    public bool isChangeStatus = false;
    private SpriteAnimation _spriteAnimation;
    private bool _walkRight = true;
    private float _speed = 1;
    private bool _isVisible = true;
    private bool _isInLoop = false;
    public Action delegateActionOfStop;
    private float _offsetX = 39f;


    /// <summary>
    /// Holds +39 or -39, flipping sign whenever the walker reverses direction.
    /// </summary>
    public float offsetX {
        get {
            return _offsetX;
        }
    }

	void Awake () {
        
        _spriteAnimation = GetComponent<SpriteAnimation>();
        _spriteAnimation.delegateSequenceMiddle += MiddleAnimation;
	}

    void OnDestroy() {
        _spriteAnimation.delegateSequenceMiddle -= MiddleAnimation;
    }

    /// <summary>
    /// Toggles _walkRight and plays "Walk_right" or "Walk_left" to match it.
    /// </summary>
    public void ChangeStatus() {
        _walkRight = !_walkRight;
        if (_walkRight) {
            _spriteAnimation.Play("Walk_right");
        } else {
            _spriteAnimation.Play("Walk_left");
        }
    }

    /// <summary>
    /// Changes both the active state and the flag that Update and Boss1 read. The isVisible setter
    /// changes the flag alone.
    /// </summary>
    public void SetVisible(bool isVisible) {
        this.gameObject.SetActive(isVisible);
        _isVisible = isVisible;
    }

    private void MiddleAnimation(int index) {
        if (index == 2 || index == 6) {
            SoundManager.GetInstance().Play("boss1_walk", 1.0f);
        }
    }
	
    public void StopWalk() {
        if (delegateActionOfStop != null) {
            delegateActionOfStop();
        }
    }

    public bool isVisible {
        get { 
            return _isVisible; 
        }
        set {
            _isVisible = value;
        }
    }
	void Update () {
	    if(_isVisible && !_isInLoop) {
            // Moves at _speed × 50 units per second, 50 while _speed is 1.
            transform.Translate(_speed * 50 * Time.deltaTime, 0, 0);
            if(transform.position.x > -190) {
                _isInLoop = true;
            }
        }

        if(_isVisible && _isInLoop) {
            // Past an edge, the sprite is moved back onto the edge before turning. For example, at
            // x = 203 it moves by -3 to 200, then speed becomes -1 and it heads left.
            if (transform.position.x > 200 || transform.position.x < -200) {
                if(transform.position.x > 200) {
                    transform.Translate(new Vector3(-transform.position.x + 200, 0, 0));
                }
                if(transform.position.x < -200) {
                    transform.Translate(new Vector3(-transform.position.x - 200, 0, 0));
                }
                this.ChangeStatus();
                _speed = -_speed;
                _offsetX = -_offsetX;
            }
            transform.Translate(_speed * Time.deltaTime * 50, 0, 0);
        }
        
    }
}
