/*
 * Turns touches on the battle screen into hero aim and firing, and runs the opening aiming
 * tutorial. Start wires the fire button to fire and stop the current gun. It wires the touch area
 * so that down and move go through RotateHero, which turns the hero's body toward the touch around
 * _circleCenter and picks an animation sequence by angle band. The static animationName, set
 * through SetHeroAnimation, decides whether those sequences are idle or attack ones. At tutorial
 * step 1, ShowTutorial hides the aiming controls and pauses, and ShowDirectionTuto brings them
 * back once the fire hint is dismissed.
 */
using System;
using System.Collections;
using GAF.Core;
using UnityEngine;

public class GamingFiringControler : BaseMonoBehaviour
{
    public Hero hero;
    public GameObject tutorialArrow;
    public Sprite directionButton;
    public TextureRegion[] opTexures;
    public GameObject directionUI;
    public GameObject circlePosition;
    public Sprite halfCircle;

    public GameObject centerWrapper;
    public TouchableObject fireButton;
    public TouchableObject fireButtonImage;

    private SpriteAnimation _heroAnimation;
    private bool _lineOp;
    private float _currentAngle;
    private float _targetAngle;
    private float _skillRotateAngle;
    float _beginAngle = 35;
    private float _angleRate = 1;
    /// <summary>
    /// Pivot for aiming, in the touch position's coordinate space; RotateHero measures angles from
    /// here.
    /// </summary>
    private Vector2 _circleCenter = new Vector2(0, -220);
    private bool _inControl = true;


    private Vector2 _lastDeltaPos = Vector2.zero;
    float _maxAngle = 75;
    const int _angleRange = 50;


    private void Start()
    {
        fireButtonImage.GetComponent<BaseButton>().ignoreDownUpEvent = true;
        directionButton.gameObject.SetActive(!_lineOp);
        halfCircle.gameObject.SetActive(!_lineOp);

        fireButton.SetDownEvent(() =>
        {
            hero.currentGun.Fire();
            fireButtonImage.GetComponent<BaseButton>().SetImage(true);
            return false;
        });
        fireButton.SetUpEvent(() =>
        {
            hero.currentGun.StopFire(false);
            fireButtonImage.GetComponent<BaseButton>().SetImage(false);
        });

        touchableObject.SetDownEvent(w =>
        {
            DownEvent(w.position);
        });
        touchableObject.SetMoveEvent(w =>
        {
            // An exception while moving is logged and handled as a release, so firing stops if no
            // touch remains.
            try
            {
                MoveEvent(w);
            }
            catch (Exception e)
            {
                UpEvent();
                Debug.Log(e);
            }
        });
        touchableObject.SetUpEvent(w =>
        {
            UpEvent();
        });


        hero.body.setSequence("idle_3", true);
        hero.body.setAnimationWrapMode(GAFWrapMode.Loop);
        StartCoroutine(ShowTutorial());
        StartCoroutine(ShowEnergyTutorial());
    }

    /// <summary>
    /// Only at tutorial step 1. WaitForSeconds uses scaled time, so the 2 s wait in
    /// ShowDirectionTuto only counts down after the hint callback restores the time scale.
    /// </summary>
    private IEnumerator ShowTutorial()
    {
        if (TutorialsControler.GetCurrentStep() == 1)
        {
            yield return new WaitForSeconds(1);
            touchableObject.isTouchAble = false;
            fireButtonImage.gameObject.SetActive(false);
            halfCircle.gameObject.SetActive(false);
         
            directionUI.SetActive(false);
            yield return new WaitForSeconds(1);
            fireButtonImage.gameObject.SetActive(true);
            GameGlobal.SetTimeScale(false);

            TutorialsControler.ShowSmallTutorial(1, 0, PersonType.COMMANDER, fireButtonImage.rectangle, () =>
            {
                GameGlobal.SetTimeScale(true);
                StartCoroutine(ShowDirectionTuto());
            }, true);  
        }
    }
    /// <summary>
    /// Started by Start in every battle: after 10 s it requests ShowSimpleTutorial 5, 1 and
    /// restores the time scale from its callback.
    /// </summary>
    private IEnumerator ShowEnergyTutorial()
    {
        yield return new WaitForSeconds(10.0f);
        TutorialsControler.ShowSimpleTutorial(5, 1, PersonType.COMMANDER, null, () =>
        {
            GameGlobal.SetTimeScale(true);
        });
    }


    private IEnumerator ShowDirectionTuto()
    {  
        yield return new WaitForSeconds(2);


        GameGlobal.SetTimeScale(false);
        halfCircle.gameObject.SetActive(true);
        directionUI.SetActive(true);

        GameGlobal.SetTimeScale(false);
        touchableObject.isTouchAble = true;
        tutorialArrow.SetActive(true);
        TutorialsControler.ShowSmallTutorial(1, 1, PersonType.COMMANDER, directionButton.rectangle,
            () =>
            {
                tutorialArrow.SetActive(false);
                GameGlobal.SetTimeScale(true);
            }, true);   
    }
    private void DownEvent(Vector2 p)
    {
        // Presses below y -200 are ignored entirely, with no turning or firing; the pivot at y
        // -220 lies inside that zone.
        if (p.y < -200)
        {
            return;
        }
        RotateHero(p);
        if (hero.currentGun != null)
        {
            hero.currentGun.Fire();
        }
    }

    /// <summary>
    /// 50 times the frame time, e.g. 1 for a 0.02 s frame.
    /// </summary>
    private float _SkillRotateLimit
    {
        get { return _angleRange*Time.deltaTime; }
    }

    private void MoveEvent(TouchWrapper w)
    {
        RotateHero(w.position);       
        _lastDeltaPos = w.deltaPosition;
    }

    private void ShowDirection(Vector2 p)
    {
        float distance = Vector2.Distance(_circleCenter, p);
        directionButton.SetImageRegion(opTexures[1]);
        try
        {
            if (halfCircle.gameObject != null)
            {
                halfCircle.meshWrapper.Color = new Color(1, 0.6784314f, 0, 0.9f);

            }
            else
            {
                Debug.LogError(halfCircle == null);
            }
            // With _inControl set, the button snaps back under centerWrapper at circlePosition;
            // otherwise it moves under directionUI at the touch point.
            if (!_inControl)
            {
                directionButton.transform.parent = directionUI.transform;
                directionButton.Position = p;
            }
            else
            {
                directionButton.transform.parent = centerWrapper.transform;
                directionButton.transform.position = circlePosition.transform.position;
            }
            directionButton.transform.eulerAngles = Vector3.zero;
        }
        catch (Exception e)
        {
            Debug.Log(e);
            UpEvent();
        }

    }
    static string animationName = "idle";
    /// <summary>
    /// Static, so the idle or attack choice is shared by every instance and only takes effect at
    /// the next PlayHeroAnimation call.
    /// </summary>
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

    private void RotateHero(Vector2 p)
    {
        // Vector2.Angle is unsigned (0 to 180), so after subtracting 90 the result runs from -90
        // to 90. A touch straight above the pivot gives 0, one to the right -90, one to the left
        // 90, and points below the pivot mirror those above.
        float angle = Vector2.Angle(p - _circleCenter, new Vector2(1, 0)) - 90;
        hero.bodyWrapper.transform.eulerAngles = new Vector3(0, 0, angle);
        PlayHeroAnimation(angle);
    }

    private void UpEvent()
    {
        // Firing stops and the prefix resets only when no finger is left, so lifting one of two
        // fingers keeps firing; the sequence is then picked from _currentAngle, not from the angle
        // RotateHero last applied.
        if (Input.touchCount == 0)
        {
            hero.currentGun.StopFire(false);
            animationName = "idle";
        }
        PlayHeroAnimation(_currentAngle);
    }
    /// <summary>
    /// Five 36-degree bands: under -54 plays _5, -54 to -18 plays _4, -18 to 18 plays _3, 18 to 54
    /// plays _2, 54 and above plays _1; e.g. -30 plays idle_4 or attack_4.
    /// </summary>
    private  void PlayHeroAnimation(float heroAngle)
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
}
