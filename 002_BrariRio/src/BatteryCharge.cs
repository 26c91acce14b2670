/*
 * Holds the parts of a charging device and a coroutine that swings its two body halves in opposite
 * directions until a full flag is set.
 */
using UnityEngine;
using System.Collections;

public class BatteryCharge : MonoBehaviour
{
	public GameObject bodyLeft, bodyRight, eyes;
	public GameObject wave;

	#region charge
	public TextureRegion[] upLightTex;
	public GameObject upLight;
	#endregion	
	
	
	Obstacle _obs;
	
	void Awake()
	{
		_obs = GetComponent<Obstacle>();
	}
	
	#region start animation
	/// <summary>
	/// Direction flips when bodyLeft's local x rises above -15 or falls below -20; each frame the
	/// halves move 1 unit.
	/// </summary>
	IEnumerator BeginCollection()
	{
		while(!_isfull)
		{
			if(bodyLeft.transform.localPosition.x > -15)
			{
				_flag = -1;
			}
			else if(bodyLeft.transform.localPosition.x < -20)
			{
				_flag = 1;
			}
			
			bodyLeft.transform.position += new Vector3(_flag, 0, 0);
			bodyRight.transform.position -= new Vector3(_flag, 0, 0);
			yield return 0;
		}
		
	}
	#endregion

	float _t;
	int _flag;
	bool _isfull;
	void OnDestroy()
	{
	}
}
