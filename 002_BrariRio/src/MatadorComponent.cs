/*
 * Steers a flag-waving zombie's path through DelegateUpdatePath. The first time Update finds
 * OnChangePath true, it sends a path to a free cell near a middle grid point. WaveFlag plays
 * "Wave_flag" and counts sequence ends: at the second it spawns a Cattle_1035 through
 * ZombieAppear, and at the third it sends a path to a random wall point. OnChangePath is invoked
 * without a null check, so it must be set before the first Update. AttachedTo does not call Init.
 */
using System;
using UnityEngine;

public class MatadorComponent : MonoBehaviour 
{
	private const int MIDDLE_ROW = 9;
	private const int MIDDLE_COL = 15; 
	public Func<bool> OnChangePath; 

    private int _flagCount;
	private bool _isMiddle;
	private bool _isNeedToUpdatePath = true;
    private SpriteAnimation _spriteAnimation;

    public event Action<int[]> DelegateUpdatePath;

    

	public static MatadorComponent AttachedTo(Zombie zombie)
	{ 
		MatadorComponent ret = zombie.gameObject.AddComponent<MatadorComponent>();
		zombie.delegateOnActiveFlase += () =>
		{
			Destroy(ret);
		};
		return ret;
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

	public void Init()
	{ 
		_isMiddle = false;
	}
	private int[] endNode
	{
		get
		{
			// The range starts at 0 here, so row falls in 0..rows-2.
			int row = UnityEngine.Random.Range(0,MapTool.WALL_POINT_GRID.Length/2-1);
			return new int[2]{MapTool.WALL_POINT_GRID[row,0],MapTool.WALL_POINT_GRID[row,1]};
		}
	}
	private void UpdatePath(int[] node)
	{
		if(DelegateUpdatePath != null)
		{
			DelegateUpdatePath(node);
		}
	}

	private int[] GetMiddleTarget()
	{
		// Tries (9,15) first, then rows 9 to 10 with columns 11 to 18, and takes the first cell
		// holding 0. It returns null if none is free, and that null is still passed on.
		if(ZombieSystemManager.instance.map.cells[MIDDLE_ROW,MIDDLE_COL] == 0)
		{
			return new int[2]{MIDDLE_ROW,MIDDLE_COL};
		}
		for (int row = MIDDLE_ROW; row < MIDDLE_ROW + 2; row++)
		{
			for (int col = MIDDLE_COL - 4; col < MIDDLE_COL + 4; col++)
			{
				if(ZombieSystemManager.instance.map.cells[row,col] == 0)
				{
					return new int[2]{row,col};
				}
			}
		}
		return null;
	}

	public bool isMiddle{
		get{ return _isMiddle; }
		set{ _isMiddle = value; }
	}

	public void WaveFlag()
	{
		_isMiddle = true;
		 
		spriteAnimation.Play("Wave_flag");
		spriteAnimation.delegateSequenceEnd = (string name) =>
		{
			// Every sequence end is counted, but the spawn and path steps also need the name
			// "Wave_flag". Example: the second such end spawns the cattle, and the third sends the
			// path.
			_flagCount++;
			if(name == "Wave_flag")
			{ 
				if(_flagCount == 2)
				{
					ZombieAppear.Instance.AppearZombieBySpot(null,ZombieType.Cattle_1035,"10110353");
				}
				if(_flagCount == 3)
				{
                    UpdatePath(endNode);
				} 
			}
			
		};
	} 

    void Update()
    {
        if (_isNeedToUpdatePath && OnChangePath())
        {
            // The flag is cleared before the call, so the middle path is sent only once per
            // component.
            _isNeedToUpdatePath = false;
            UpdatePath(GetMiddleTarget());
        }
    }
}
