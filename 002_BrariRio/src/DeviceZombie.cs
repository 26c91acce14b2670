/*
 * Enemy component that moves down the screen, adds up distance travelled and shows a life bar when
 * hit. Hurt takes damage off _life. While life stays at or above zero, BloodShow colours and crops
 * the Blood1 bar and starts its fades. Below zero, it asks DeviceZombieControl for a corpse, plays
 * and fades it, then destroys the corpse and removes this zombie from its deviceType list. Init
 * restores default values so an instance can be reused.
 */
using UnityEngine;

public class DeviceZombie : BaseMonoBehaviour
{
    public GameObject blood;
    public float _life = 100;
    public float _speed = 20;
    private float _distance;

    //two bloods
    private Sprite _blood1;
    private Sprite _blood2;
    private SpriteAnimation _beAttacked;

    private SlowDisappear _blood1Disappear;
    private SlowDisappear _blood2Disappear;
    private GameObject dead;

    //Attack num
    private int count = 0;

    private string _deviceType;

    /// <summary>
    /// Found by the child name "Blood1" under blood on first access and cached; a missing child
    /// makes GetComponent fail on a null Transform.
    /// </summary>
    private Sprite blood1
    {
        get
        {
            if (_blood1 == null)
            {
                _blood1 = blood.transform.Find("Blood1").GetComponent<Sprite>();
            }
            return _blood1;
        }
    }

    public string deviceType
    {
        get
        {
            return _deviceType;
        }
        set
        {
            _deviceType = value;
        }
    }

    public float distance
    {
        get
        {
            return _distance;
        }
        set
        {
            _distance = value;
        }
    }

    public float speed
    {
        get
        {
            return _speed;
        }
        set
        {
            _speed = value;
        }
    }

    private Sprite blood2
    {
        get
        {
            if (_blood2 == null)
            {
                _blood2 = blood.transform.Find("Blood2").GetComponent<Sprite>();
            }
            return _blood2;
        }
    }

    private SpriteAnimation beAttacked
    {
        get
        {
            if (_beAttacked == null)
            {
                _beAttacked = blood.transform.Find("BeAttacked").GetComponent<SpriteAnimation>();
            }
            return _beAttacked;
        }
    }

    private SlowDisappear blood1Disappear
    {
        get
        {
            if (_blood1Disappear == null)
            {
                _blood1Disappear = blood1.GetComponent<SlowDisappear>();
            }
            return _blood1Disappear;
        }
    }

    private SlowDisappear blood2Disappear
    {
        get
        {
            if (_blood2Disappear == null)
            {
                _blood2Disappear = blood2.GetComponent<SlowDisappear>();
            }
            return _blood2Disappear;
        }
    }

    /// <summary>
    /// Overwrites any inspector values with life 100, speed 20 and distance 0, and hides the bar
    /// until the next hit.
    /// </summary>
    public void Init()
    {
        transform.localScale = new Vector3(0.7f, 0.7f, 1);
        blood.SetActive(false);
        _life = 100;
        _speed = 20;
        _distance = 0;
    }

    void Awake()
    {
        // Only Blood1's fade ends by hiding the whole blood group; Blood2's fade has no end
        // handler, so Blood1 decides when the bar disappears.
        blood1Disappear.delegateEndOfDead = () =>
        {
            blood.SetActive(false);
        };
    }

    public void Hurt(float damage)
    {
        // Inactive zombies ignore hits.
        if (!gameObject.activeSelf)
        {
            return;
        }
        _life -= damage;
        // A life of exactly 0 still counts as alive: 100 life taking 100 damage shows an empty
        // bar, and only the next hit kills.
        if (_life>=0)
        {
            BloodShow();
            blood.SetActive(true);
        }
        else
        {
            // corpse is a local that the lambdas below capture, so each callback acts on its own
            // corpse even if dead is reassigned later.
            GameObject corpse = dead = DeviceZombieControl.instance.CreateDead();
            dead.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            dead.GetComponent<Sprite>().meshWrapper.Color = new Color(1, 1, 1, 1);
            dead.GetComponent<SpriteAnimation>().Play();
            dead.transform.parent = transform.parent.transform;
            // The corpse takes the zombie's place, offset by 0.1 along z.
            dead.transform.position = gameObject.transform.position + new Vector3(0, 0, 0.1f);
            // The chain is: the death animation ends, then it stops and fades, then the fade's end
            // hands the corpse to DestroyDead.
            dead.GetComponent<SpriteAnimation>().delegateSequenceEnd = (string name) =>
            {
                corpse.GetComponent<SpriteAnimation>().Stop();
                corpse.GetComponent<SlowDisappear>().StartDisappearAction(true);
            };
            dead.GetComponent<SlowDisappear>().delegateEndOfDead = () => 
            {
                DeviceZombieControl.instance.DestroyDead(corpse);
            };
            // Throws KeyNotFoundException if deviceType has no entry in the dictionary.
            DeviceZombieControl.instance.DestroyZombie(deviceType, this);
            DeviceZombieControl.instance.deviceZombieListDictionary[deviceType].Remove(this);
        }
    }

    void OnEnable()
    {
    }

    public void BloodShow()
    {
        blood.SetActive(true);
        beAttacked.gameObject.SetActive(true);

        // This is the life fraction, e.g. 100 gives 1 (green), 50 gives 0.5 (orange) and 20 gives
        // 0.2 (red); the bands are above 0.7, above 0.3, and the rest.
        float showdistance = _life / 100;
        if (showdistance > 0.7)
        {
            blood1.meshWrapper.Color = new Color(13 / 255.0f, 201 / 255.0f, 53 / 255.0f, 1);
        }
        else if(showdistance > 0.3f)
        {
            blood1.meshWrapper.Color = new Color(255 / 255.0f, 111 / 255.0f, 20 / 255.0f, 1);
        }
        else
        {
            blood1.meshWrapper.Color = new Color(0.9f, 0.05f, 0.05f, 1);
        }
        blood1Disappear.StartDisappearAction(true);
        blood2Disappear.StartDisappearAction(true);

        // The width of the part rect is set to the life fraction, so 0.45 keeps the left 45% of
        // Blood1.
        blood1.meshWrapper.Part = new Rect(0, 0, showdistance, 1);

        // Reassigned on every hit, so only one hide handler is held at a time.
        beAttacked.delegateSequenceEnd = (string name) =>
        {
            beAttacked.gameObject.SetActive(false);
        };
    }

    void Update()
    {
        // Moves along local negative y by speed per second; with speed 20, distance grows by 20
        // each second.
        transform.Translate(0, -_speed * Time.deltaTime, 0);
        distance += _speed * Time.deltaTime;
    }
}
