/*
 * Draws the boss health bar as up to three stacked segments, each a Sprite whose visible width is
 * set through meshWrapper.Part. Show takes the remaining life as a fraction from 0 to 1, picks the
 * segment it falls in, scales the fraction to that segment's width and hides the segments above
 * it. It then starts bloodSlowControl, which lets a trailing BloodSlow bar under that segment
 * shrink toward the new width over time. Child sprites are looked up by path on first use and
 * cached.
 */
using UnityEngine;
using System.Collections;

public class BossBlood : BaseMonoBehaviour 
{
	#region 血量分段 平均
	private const float LEVEL_0 = 0.7f;
	private const float LEVEL_1 = 0.4f;
   
    #endregion

	#region 发光渐变速度
	private const float HIDE_SPEED = 0.025f;
    #endregion
	
	private Sprite _blood;
	private Sprite _blood1;
	private Sprite _blood2;
	private Sprite _blood3;
		
	private Sprite _blood1Slow;
	private Sprite _blood2Slow;
	private Sprite _blood3Slow;

	private SpriteAnimation _beAttacked;
	private ZombieBeAttack _zombieBeAttack;
	private float _maxBlood;
	private float _alpha;
	
	private Zombie _zombie;
	private ZombieSound _sound;
	
	private SlowDisappear _slowDisappear1;
	private SlowDisappear _slowDisappear2;
	
	public System.Action delegateResetData;
	
	#region 引用
	private Sprite blood
	{
		get
		{
			if (_blood == null)
			{
				_blood = transform.Find("Blood").GetComponent<Sprite>();	
			}
			return _blood;
		}
	}	

    /// <summary>
	/// 开关显示
	/// </summary>
	/// <param name='percent'>
	/// Percent.
	/// </param>
	public void Show(float percent)
	{
		float tempvalue = 1f;
		// Task 100201 uses one segment, so blood1's width equals the life fraction directly.
		if (GameGlobal.currentTaskID == 100201)
		{
			SetBloodIndex(0);
			blood1.gameObject.SetActive(true);
			tempvalue = percent;
			
			blood1.meshWrapper.Part = new Rect(0, 0, tempvalue, 1);
			StartCoroutine(bloodSlowControl(tempvalue, 0));
			
			
		}else if(GameGlobal.currentTaskID == 110201)
		{
			blood1.gameObject.SetActive(true);
			blood2.gameObject.SetActive(true);
            if (percent >= 0.5)
            {
                SetBloodIndex( 0);
                // With two segments split at 0.5, life 0.75 gives blood1 a width of (0.75 - 0.5) /
                // 0.5 = 0.5, and life 0.3 gives blood2 a width of 0.3 / 0.5 = 0.6.
                tempvalue = (percent - 0.5f) / 0.5f;
                blood1.meshWrapper.Part = new Rect(0, 0, tempvalue, 1);

                StartCoroutine(bloodSlowControl(tempvalue, 0));
            }
            else
            {
                SetBloodIndex( 1);
                tempvalue = percent / 0.5f;
                blood2.meshWrapper.Part = new Rect(0, 0, tempvalue, 1);
                StartCoroutine(bloodSlowControl(tempvalue, 1));
            }
            return;

       }
		else
		{
			
			// Every segment is switched on first, and SetBloodIndex then hides the ones above the
			// current segment.
			blood1.gameObject.SetActive(true);
			blood2.gameObject.SetActive(true);
			blood3.gameObject.SetActive(true);
			if (percent >= LEVEL_0)
			{
				
				
				SetBloodIndex( 0);
				// Life 0.85 maps to a blood1 width of (0.85 - 0.7) / 0.3 = 0.5.
				tempvalue = (percent - LEVEL_0)/(1 - LEVEL_0);
				blood1.meshWrapper.Part = new Rect(0, 0, tempvalue, 1);

				
				StartCoroutine(bloodSlowControl(tempvalue, 0));
			}
			else if (percent >= LEVEL_1)
			{
				
				SetBloodIndex(1);
				
				// Life 0.55 maps to a blood2 width of (0.55 - 0.4) / 0.3 = 0.5.
				tempvalue = (percent - LEVEL_1) / (LEVEL_0 - LEVEL_1);
				blood2.meshWrapper.Part = new Rect(0, 0, tempvalue, 1);
				
				StartCoroutine(bloodSlowControl(tempvalue, 1));
			}
			else
			{
				SetBloodIndex( 2);
				// Life 0.2 maps to a blood3 width of 0.2 / 0.4 = 0.5.
				tempvalue	= percent/ LEVEL_1;
				blood3.meshWrapper.Part = new Rect(0, 0, tempvalue, 1);
				StartCoroutine(bloodSlowControl(tempvalue, 2));
			}
		}

	}

	private Sprite blood1Slow
	{
		get
		{
			if (_blood1Slow == null)
			{
				_blood1Slow = transform.Find("Blood1/BloodSlow").GetComponent<Sprite>();	
			}
			return _blood1Slow;
		}
	}	
	
	private Sprite blood2Slow
	{
		get
		{
			if (_blood2Slow == null)
			{
				_blood2Slow = transform.Find("Blood2/BloodSlow").GetComponent<Sprite>();	
			}
			return _blood2Slow;
		}
	}	
	
	private Sprite blood3Slow
	{
		get
		{
			if (_blood3Slow == null)
			{
				_blood3Slow = transform.Find("Blood3/BloodSlow").GetComponent<Sprite>();	
			}
			return _blood3Slow;
		}
	}	

	private Sprite blood1
	{
		get
		{
			if (_blood1 == null)
			{
				_blood1 = transform.Find("Blood1").GetComponent<Sprite>();	
			}
			return _blood1;
		}
	}
	
	private Sprite blood2
	{
		get
		{
			if (_blood2 == null)
			{
				_blood2 = transform.Find("Blood2").GetComponent<Sprite>();	
			}
			return _blood2;
		}
	}
	
	private Sprite blood3
	{
		get
		{
			if (_blood3 == null)
			{
				_blood3 = transform.Find("Blood3").GetComponent<Sprite>();	
			}
			return _blood3;
		}
	}
	#endregion
    float _blood1Percent = 1;
    float _blood2Percent = 1;
    float _blood3Percent = 1;
	void Awake()
	{
		blood3.gameObject.SetActive(false);
		blood2.gameObject.SetActive(false);
		blood1.gameObject.SetActive(false);
		transform.localScale = ConstantData.cameraScale;
		
	}
	
	/// <summary>
	/// 设置血量
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	private void SetBloodIndex(int index)
	{
        // Moving to a lower segment hides the segments above it.
        switch (index)
        {
            case 0:
                if (!blood1.gameObject.activeSelf)
                {
                    blood1.gameObject.SetActive(true);
                }
                break;
            case 1:
                if (blood1.gameObject.activeSelf)
                {
                    blood1.gameObject.SetActive(false);
                }				
                break;
            // Case 2 acts only while blood2 is still shown, and then hides both upper segments in
            // one step.
            case 2:
                if (blood2.gameObject.activeSelf)
                {
                    blood1.gameObject.SetActive(false);
                    blood2.gameObject.SetActive(false);
                }			
                break;
        }
	}
	
	/// <summary>
	/// Blood the slow.
	/// </summary>
	/// <returns>
	/// The slow.
	/// </returns>
	/// <param name='index'>
	/// Index.
	/// </param>
	private Sprite BloodSlow(int index)
	{
		switch (index)
		{
		case 0:
			return blood1Slow;
		case 1:
			return blood2Slow;
		case 2:
			return blood3Slow;
		}
		// Any index other than 0, 1 or 2 returns null.
		return null;
	}
	
	/// <summary>
	/// Bloods the slow control.
	/// </summary>
	/// <returns>
	/// The slow control.
	/// </returns>
	/// <param name='targetPercent'>
	/// Target percent.
	/// </param>
	/// <param name='index'>
	/// Index.
	/// </param>
	IEnumerator bloodSlowControl(float targetPercent, int index)
	{
		var deltaW = BloodSlow(index).meshWrapper.Part.width - targetPercent;
		
		// Shrinks the trailing bar by 0.005 every 0.1 s, which is 0.05 per second, until it drops
		// below the target; going from 1 to 0.5 takes about 100 steps, roughly 10 s. The loop only
		// ever shrinks the bar, so a target above the current width ends it at once.
		while(BloodSlow(index).meshWrapper.Part.width >= targetPercent)
		{
			BloodSlow(index).meshWrapper.Part = 
				new Rect(0, 0, BloodSlow(index).meshWrapper.Part.width - 0.005f, 1);
			yield return new WaitForSeconds(0.1f);
		}
	}
}
