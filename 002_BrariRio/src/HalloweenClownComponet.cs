/*
 * Makes a clown zombie vanish on its first hit and reappear near the hero to attack. Init attaches
 * a NormalComponent and routes the zombie's hurt delegate to Disappear. The first hurt call
 * applies no damage: it counts the hit, makes the zombie unattackable, stops its movement and
 * plays "disappear". Later calls pass the damage on to NormalComponent. When "disappear" loops
 * once, MoveToHero places the zombie at a random wall point and plays "appear". When that ends,
 * the zombie becomes attackable and attacks downward.
 */
using UnityEngine;

public class HalloweenClownComponet : MonoBehaviour 
{
	private NormalComponent _normalComponent;
	private Zombie _zombie;
	private ZombieBlood _zombieBlood;
	private int _hurtCount;
    private SpriteAnimation _spriteAnimation;

	public static HalloweenClownComponet AttachedTo(Zombie zombie,ZombieSpotInfo spotInfo)
	{
		HalloweenClownComponet ret = zombie.gameObject.AddComponent<HalloweenClownComponet>();
		zombie.delegateOnActiveFlase += () =>
		{
			Destroy(ret);
		}; 
		ret.Init(spotInfo);
		return ret;
	}

    void OnDestroy()
    {
       
    }

	private void Init(ZombieSpotInfo spotInfo)
	{
		_hurtCount = 0;
		 // The returned component is kept so that later hurts can be forwarded to it.
		 _normalComponent = NormalComponent.AttachTo(zombie,spotInfo,true);
		zombie.delegateHurt = Disappear; 
        InitSpriteAnimation();
	}

    private void InitSpriteAnimation()
    {
        // MoveToHero replaces this handler with one that watches for "appear".
        zombie.gafMovieClip.delegateOneLoopEnd = (string name) => {
            if (name.Equals("disappear"))
            {
                MoveToHero();
            } 
        };
    }
	 
	private Zombie zombie
	{
		get
		{
			if(_zombie == null)
			{
				_zombie = GetComponent<Zombie>();
			}
			return _zombie;
		}
	}

	private ZombieBlood zombieBlood
	{
		get
		{
			if(_zombieBlood == null)
			{
				_zombieBlood = GetComponent<ZombieBlood>();
			}
			return _zombieBlood;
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

    private void Disappear(float hurt,BeAttackType type)
	{
		// _hurtCount goes from 0 to 1 on the first call, so from the second call on the damage is
		// applied.
		if(_hurtCount == 1)
		{
			_normalComponent.Hurt(hurt,type);
            return;
		}
		_hurtCount ++;
		zombie.speciality.canBeAttacked = false;
		zombie.property.speed.value = 0;
		zombie.delegateMove = null;
        // If setting the sequence throws, the zombie becomes attackable again but stays stopped.
        // _hurtCount is already 1, so the next hit deals damage.
        try
        {
            zombie.gafMovieClip.setSequence("disappear", true);
        }
        catch
        {
            zombie.speciality.canBeAttacked = true;
        }
         
		
	}

	private void MoveToHero()
	{
		setPosition();
		zombie.gafMovieClip.setSequence("appear",true);
        Debug.LogError("current sequence:   "+zombie.gafMovieClip.currentSequence.name);
        zombie.gafMovieClip.delegateOneLoopEnd = (string name) =>
        {
            if (name.Equals("appear"))
            {
                zombie.speciality.canBeAttacked = true;
                zombie.Attack(ZombieDirection.DirectionDown);
            } 
        }; 
	}
	private void setPosition()
	{ 
		// Row falls in 1..rows-2, skipping the first and last wall rows.
		int row = UnityEngine.Random.Range(1,MapTool.WALL_POINT_GRID.Length/2-1);
        zombie.Position = MapData.IJToXY(MapTool.WALL_POINT_GRID[row, 0], MapTool.WALL_POINT_GRID[row, 1]);
		float y =MapData.size.y*MapTool.WALL_POINT_GRID[row,0]-240 + zombie.rectangle.y/2*1 -50;
		float x =MapData.size.x*MapTool.WALL_POINT_GRID[row,1]-427 + MapData.size.x/2*zombie.sizeX;
		 
		
		// The zombie's Position is first set from IJToXY, then the transform is overwritten with x
		// and y computed from the cell size. z is the bottom edge's y divided by 10, so lower
		// zombies get lower z.
		gameObject.transform.position = new Vector3(x,y,(y - zombie.rectangle.y/2)/10);
	}

 
	 
}
