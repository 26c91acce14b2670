/*
 * Tracks one firing finger from raw Input.touches and aims the hero at it in world space. Update
 * calls HandleTouchEvent only while zombies are being created, time is running and the game is not
 * over. A touch becomes the firing finger if it lands in the allowed height band. Afterwards its
 * moves re-aim the hero, and its release either hands firing to another finger or stops it. The
 * last world-space touch point is kept in a static field that GetPoint returns.
 */
using System.Collections;
using UnityEngine;

public class GamingTouchManager : BaseMonoBehaviour
{

    public Hero hero;

    /// <summary>
    /// World-space point shared through GetPoint; while idle, it is rewritten for every touch
    /// scanned, including touches the height check rejects.
    /// </summary>
    private static Vector2 _touchPoint;
   
    private int _touchCount;
    private Touch _currTouch;
    /// <summary>
    /// Set to -1 on release; otherwise the fingerId of the touch currently firing.
    /// </summary>
    private int _fingerId;

    private Vector2 _downPosition;
    private void Awake()
    {       
        _hasFire = false;
        StartCoroutine(ShowTutorial());
    }
    private bool _hasFire;
    static string animationName = "idle";
    public static void SetHeroAnimation(bool isFiring)
    {
        if (isFiring)
        {
            animationName = "attack";
        }
        else
        {
            animationName = "idle";
        }
    }

    private float _angle;
  
    private void PlayHeroAnimation(float heroAngle)
    {
        if (heroAngle < -54)
        {
            hero.body.setSequence(animationName + "_5", true);
        }
        else if (heroAngle < -18)
        {
            hero.body.setSequence(animationName + "_4", true);
        }
        else if (heroAngle < 18)
        {
            hero.body.setSequence(animationName + "_3", true);
        }
        else if (heroAngle < 54)
        {
            hero.body.setSequence(animationName + "_2", true);
        }
        else
        {
            hero.body.setSequence(animationName + "_1", true);
        }
    }


    private void DownEvent(Vector2 p)
    {
        // Converts screen to world through the Camera2D singleton and points the body's up axis at
        // the touch; _angle is not updated here, only in MoveEvent.
        _touchPoint = SingletonMonoBehaviour<Camera2D>.instance.camera.ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
        Vector3 position = hero.bodyWrapper.transform.position;
        hero.bodyWrapper.transform.up = _touchPoint - new Vector2(position.x, position.y);
        hero.currentGun.Fire();
    }

    private void MoveEvent(Vector2 p)
    {
        _touchPoint = SingletonMonoBehaviour<Camera2D>.instance.camera.ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
        Vector2 target = _touchPoint;
        Vector3 position = hero.bodyWrapper.transform.position;
        hero.bodyWrapper.transform.up = target - new Vector2(position.x, position.y);

        // 57.29578 converts radians to degrees, and subtracting 90 makes straight up 0: up (0,1)
        // gives 0 and plays _3, left gives 90 and plays _1, right gives -90 and plays _5.
        var targetAngle = Mathf.Atan2(hero.bodyWrapper.transform.up.y, hero.bodyWrapper.transform.up.x)*57.29578f;
        _angle = targetAngle - 90;
        PlayHeroAnimation(_angle);
    }

    private void UpEvent()
    {
        _fingerId = -1;
        hero.currentGun.StopFire(false);
        PlayHeroAnimation(_angle);
    }

    public static Vector2 GetPoint()
    {
        return _touchPoint;
    }

    private void HandleTouchEvent()
    {
        // While idle, the first touch whose world y lies strictly between -140 and 180, in Began
        // or Stationary phase, becomes the firing finger; a Moved touch is only picked up once it
        // holds still.
        if (!_hasFire)
        {
            foreach (Touch touch in Input.touches)
            {
                _touchPoint = SingletonMonoBehaviour<Camera2D>.instance.camera.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0));
                if (_touchPoint.y > -140 && _touchPoint.y < 180)
                {
                    if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
                    {
                        Log.Normal("Down:" + _currTouch.fingerId);
                        _hasFire = true;
                        _fingerId = touch.fingerId;
                        DownEvent(touch.position);
                        break;
                    }
                } 
            }
        }
        else
        {
            bool isAlive = false;
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == _fingerId)
                {
                    isAlive = true;
                    _currTouch = touch;
                }
            }
                       
            if (isAlive)
            {
                // Moved and Stationary both re-aim, so aim also follows a finger that rests in
                // place.
                switch (_currTouch.phase)
                {
                    case TouchPhase.Began:
                        break;
                    case TouchPhase.Moved:
                        MoveEvent(_currTouch.position);
                        break;
                    case TouchPhase.Stationary:                      
                        MoveEvent(_currTouch.position);                       
                        break;
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        // Input.touches still lists the ending touch this frame, so more than one
                        // entry means another finger is down to take over firing.
                        if (Input.touches.Length > 1)
                        {
                            GetAnotherTouch(); 
                        }
                        else
                        {
                            _hasFire = false;
                        }
                        break;
                    default:
                        _hasFire = false;
                        break;
                }
                if (!_hasFire)
                {
                    UpEvent();
                }
            }
            else
            {
                // The tracked finger left the list without an Ended phase being seen, so firing
                // stops.
                _hasFire = false;
                UpEvent();
            }
            
        }
        // Extra stop for when no touches remain while still marked as firing.
        if (Input.touchCount <= 0 && _hasFire)
        {
            _hasFire = false;
            UpEvent();
        }

    }

    /// <summary>
    /// Takes the first other finger without the height-band and phase checks a new touch gets, aims
    /// at it and fires again.
    /// </summary>
    private void GetAnotherTouch()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.fingerId != _fingerId)
            {
                _hasFire = true;
                _fingerId = touch.fingerId;
                DownEvent(touch.position);
                Log.Normal("GetAnother:  "+_fingerId);
                break;
            }
        }
    }
    /// <summary>
    /// At tutorial step 1, waits frame by frame until zombie creation starts, then 1 s, then shows
    /// the drag guide from (-200,0) to (200,0).
    /// </summary>
    private IEnumerator ShowTutorial()
    {
        if (TutorialsControler.GetCurrentStep() == 1)
        {
            while (!ZombieSystemManager.instance.isZombieCreateing)
            {
                yield return 0;
            }
            yield return new WaitForSeconds(1);
            GuideMask.GetInstance().ShowDrag(StaticData.textSettings.DRAG_TIPS, new Vector3(-200,0),new Vector3(200,0), 1f);  
        }
    }

    private void Update()
    {
        // While Time.timeScale is 0 no touches are read, so a finger lifted during a pause is only
        // noticed, as a missing finger, after play resumes.
        if (ZombieSystemManager.instance.isZombieCreateing && Time.timeScale != 0 && !GameFlag.isGameOver)
        {
            HandleTouchEvent();
        }

    }




}
