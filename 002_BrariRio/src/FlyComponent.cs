/*
 * Moves a flying zombie along random Bezier curves toward a target above a random wall point, by
 * replacing the zombie's move delegate with Move. Init attaches a NormalComponent, picks a middle
 * point and the target, and builds two curves from the current position. Bat_1019 follows the
 * first curve until it drops below a parabola, waits 0.5 s through FlyToHero, then dives straight
 * at the target. Other types follow the second curve at a fifth of the rate. Each Move call sets
 * the facing from x and checks arrival within 10 units. Update hurts the zombie for 1000 once it
 * leaves the play area.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Zombie))]
public class FlyComponent : MonoBehaviour 
{
	public const int LEFT_MID_BOUNDARY = -100;
	public const int RIGHT_MID_BOUNDARY = 100; 
	private bool _isArriveTarget;
	private bool _isStart;
	private ZombieDirection _direction;
	private Zombie _zombie;
	private Bezier _bezier;
	private Bezier _bezier2;
	private float _startTime;
	private float _middleTime;
	private float _lastTime; 
	private Vector3 _targetPosition;
	private Vector3 _middlePosition;
	private Vector3[] path = new Vector3[5];
    private bool _isWait;
	public event System.Action delegateArriveTarget;

	public static FlyComponent AttachedTo(Zombie zombie,ZombieSpotInfo spot)
	{
		FlyComponent ret = zombie.gameObject.AddComponent<FlyComponent>();
		// Marks the zombie as flying before Init runs.
		zombie.speciality.isFly = true;
		zombie.delegateOnActiveFlase += () => {
			Destroy(ret);
		};
		ret.Init(spot);
		return ret;
	}

    void OnDestroy()
    {
        iTween.Stop(gameObject); 
    }

	private void Init(ZombieSpotInfo spot)
	{ 
		// Assigning delegateMove at the end of Init replaces any move delegate set before it,
		// including one set here.
		NormalComponent.AttachTo(zombie,spot,false);
		zombie.zombieTarget = ZombieTarget.Hero;
		_isStart = false;
		// Random.Range with ints excludes the maximum, so x falls in -100..99, with y -50 and z
		// -150.
		_middlePosition = new Vector3(UnityEngine.Random.Range(LEFT_MID_BOUNDARY,RIGHT_MID_BOUNDARY),-50,-150);
		_targetPosition = GetTargetPosition;
		// Control points are random with x in -300..299, y in -200..199 and z -50. Both curves
		// start at the spawn position.
		_bezier = new Bezier(transform.position,new Vector3(UnityEngine.Random.Range(-300,300),UnityEngine.Random.Range(-200,200),-50),new Vector3(UnityEngine.Random.Range(-300,300),UnityEngine.Random.Range(-200,200),-50),_middlePosition);
		_bezier2 = new Bezier(transform.position,new Vector3(UnityEngine.Random.Range(-300,300),UnityEngine.Random.Range(-200,200),-50),new Vector3(UnityEngine.Random.Range(-300,300),UnityEngine.Random.Range(-200,200),-50),_targetPosition);
		_startTime = 0;
		_middleTime = 0;
        _isWait = false;
        zombie.delegateMove = Move;
	}
	 
	private Vector3 GetTargetPosition
	{
		get{
            // For a two-column grid, Length/2 is the row count and the int maximum is excluded.
            // With 10 rows, row is 1..8, skipping the first and last.
            int row = UnityEngine.Random.Range(1, MapTool.WALL_POINT_GRID.Length / 2 - 1);
            Vector2 vec = MapData.IJToXY(MapTool.WALL_POINT_GRID[row, 0], MapTool.WALL_POINT_GRID[row, 1]);
            return new Vector3(vec.x, vec.y + 30, -150);
		}
	}

	private Zombie zombie 
	{
		get{
			if(_zombie == null)
			{ 
				_zombie = GetComponent<Zombie>();
			}
			return _zombie;
		}
	}

    void Move(float speed)
    {
		if(CheckIsArriveTarget() == false)
		{  
			SetDirectionByPosition();
			if(zombie.property.type == ZombieType.Bat_1019)
			{
				// The bat leaves the curve once below y = -x²/300 - 20. At x=0 that is y -20; at
				// x=150 it is -75-20 = -95.
				if(transform.position.y >-(transform.position.x*transform.position.x/300)-20)
				{
					// _startTime is the curve parameter advanced by deltaTime*speed, not a time in
					// seconds.
					_startTime += Time.deltaTime*speed;
					transform.position = _bezier.GetPointAtTime(_startTime);
				}else{ 
					if(!_isWait)
					{
        				// Until _isWait turns true, every call in the 0.5 s starts another
        				// FlyToHero, and each one only sets _isWait.
        				StartCoroutine("FlyToHero");
					}else{
						// v3 points from the target to the bat and k = dx/dy, so the step keeps
						// the bat on the line to the target. Example: bat (60, 40), target (0,
						// -20) gives k = 1 and a diagonal step.
						Vector3 v3 = -_targetPosition+transform.position;
						zombie.property.speed.value+=0.8f;
						float k =v3.x/v3.y;
						transform.Translate(-speed*k,-speed,0);
					}
				}
			}else{
				_startTime += Time.deltaTime*speed*0.2f; 
				transform.position = _bezier2.GetPointAtTime(_startTime);
			}
		}
    }

    private IEnumerator FlyToHero()
    {
        yield return new WaitForSeconds(0.5f);
        _isWait = true;
    }

	private void SetDirectionByPosition()
	{
		// x above 100 faces left with a flipped side sequence, x below -100 faces right, and
		// anything else faces front scaled by currentScale. The sequence is set only when the
		// direction changes.
		if(transform.position.x>RIGHT_MID_BOUNDARY)
		{
            if (_direction != ZombieDirection.DirectionLeft)
            {
                _direction = ZombieDirection.DirectionLeft;
                zombie.gafMovieClip.setSequence("walk_side", true);
                zombie.gafMovieClip.transform.localScale = new Vector3(-1, 1, 1);
            }
		}else if(transform.position.x<LEFT_MID_BOUNDARY)
		{
			if(_direction != ZombieDirection.DirectionRight)
			{
				_direction = ZombieDirection.DirectionRight;
				zombie.gafMovieClip.setSequence("walk_side", true);
				zombie.gafMovieClip.transform.localScale = new Vector3(1,1,1);
			}
		}else{
			if(_direction != ZombieDirection.DirectionDown)
			{
				_direction = ZombieDirection.DirectionDown;
				zombie.gafMovieClip.setSequence("walk_front", true);
				zombie.gafMovieClip.transform.localScale = new Vector3(1,1,1)*zombie.currentScale;
			}
		}
		 
	}


	private bool CheckIsArriveTarget()
	{
        // Dragon_1040 never counts as arrived, so it keeps following _bezier2.
        if (zombie.property.type == ZombieType.Dragon_1040)
        {
            return false;
        }
		if (UtilForCaculation.DistanceBetween(transform.position,_targetPosition) < 10)
		{
			// The flag makes the hit happen once, while later calls still return true so Move
			// stops moving the zombie.
			if (_isArriveTarget == false) {
				Debug.Log("arrive target 1");
				_isArriveTarget = true;
				if(zombie.property.type == ZombieType.Bat_1019)
				{
					GamingUIControler.HeroHurt(zombie.property.damage.value);
					zombie.Dead(BeAttackType.Normal);
				}  
				else{
                    Debug.Log("arrive target 2");
					zombie.Attack(ZombieDirection.DirectionDown);
				}

			} 
			return true;
		}
			return false;
	}


    void Update()
    {
        // The zombie is out of bounds when x is outside -600..600 or y is below -400.
        if (zombie.Position.x < -600 || zombie.Position.x > 600 || zombie.Position.y < -400)
        {
            zombie.Hurt(1000, BeAttackType.Normal,HurtSource.Others);
        }
    }
    
}
