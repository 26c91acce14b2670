/*
 * Keeps three zombies running for one device type. The zombie list and pool come from
 * DeviceZombieControl, keyed by the deviceType name. When the list is empty, Update starts
 * CreateZombie, which takes three zombies from the pool one second apart and lays them out across
 * the rectangle. OnDisable hands every listed zombie back to DeviceZombieControl and clears the
 * list.
 */
using UnityEngine;
using System.Collections;

public class DeviceAnimation : BaseMonoBehaviour 
{
    Lantevan.Base.Pool<DeviceZombie> _pool;
    public DevicesType deviceType;

    bool _canUpdate;

    UIContainer _uiContainer;

    System.Collections.Generic.List<DeviceZombie> _zombieList;

    void Awake()
    {
        GameGlobal.SetTimeScale(true);
    }

    System.Collections.Generic.List<DeviceZombie> zombieList
    {
        get
        {
            // The list is null once DeviceZombieControl reports that it is destroyed, and Update
            // checks for that before using it.
            if (DeviceZombieControl.isDestroy)
            {
                return null;
            }
            return DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()];
        }
    }
    Lantevan.Base.Pool<DeviceZombie> deviceZombiePool
    {
        get
        {
            if (_pool == null)
            {
                _pool = DeviceZombieControl.instance.deviceZombiePoolDictionary[deviceType.ToString()];
            }
            return _pool;
        }
    }

    UIContainer uiContainer
    {
        get
        {
            if (_uiContainer == null)
            {
                _uiContainer = transform.Find("Container").GetComponent<UIContainer>();

            }
            return _uiContainer;
        }
    }
    void OnEnable()
    {

    }

    void OnDisable()
    {
        if (DeviceZombieControl.isDestroy==false)
        {
            for (int i = 0; i < zombieList.Count; i++)
            {
                DeviceZombieControl.instance.DestroyZombie(zombieList[i].deviceType, zombieList[i]);
            }
        }
        if (zombieList != null)
        {
            zombieList.Clear();

        }

    }

    IEnumerator CreateZombie()
    {
        zombieList.Clear();
        for (int i = 0; i < 3; i++)
        {
            DeviceZombie zombie = deviceZombiePool.GetFreeElement();
            zombie.deviceType = deviceType.ToString();
            zombieList.Add(zombie);
            zombie.Init();
            zombie.transform.parent = this.transform;
            zombie.transform.localRotation = new Quaternion(0, 0, 0, 1);
            // The position is x = -w/2 + 30 + i*w/3 and y = h/2 from the rectangle size; for a
            // width of 300, the zombies sit at x = -120, -20 and 80.
            zombie.transform.localPosition = new Vector3(-rectangle.Size.x / 2 + 30 + i * rectangle.Size.x / 3, rectangle.Size.y / 2, -3);
            yield return new WaitForSeconds(1);
        }

    }

    /// <summary>
    /// True when no listed zombie's object is active, which includes an empty list.
    /// </summary>
    bool isAllZombieUnActive
    {
        get
        {
            for (int i = 0; i < zombieList.Count; ++i)
            {
                if (zombieList[i].gameObject.activeSelf == true)
                {
                    return false;
                }
            }

            return true;
        }

    }

    void Update()
    {
        if (zombieList != null)
        {
            if (zombieList.Count == 0)
            {
                 // The coroutine adds its first zombie before its first yield, so the list is no
                 // longer empty by the next frame and only one CreateZombie starts.
                 StartCoroutine("CreateZombie");    
            }
  
        }

    }   
}
