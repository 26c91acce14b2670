/*
 * Pulses the alpha of the sibling RectMesh at 0.35 per second, reversing direction once alpha
 * falls below 0.5 or reaches 1.
 */
using UnityEngine;

public class LightChange : MonoBehaviour 
{
	private RectMesh _rectMesh;
	private float _alpha = 1.0f;
	private float _count = 0.35f;
	void Awake()
	{
		_rectMesh = GetComponent<RectMesh>();
	}
	void Update()
	{
		if(_alpha < 0.5f)
		{
			_count = -_count;
		}
		if(_alpha >= 1.0f)
		{
			_count = -_count;
		}
		_rectMesh.Color = new Color(_rectMesh.Color.r, _rectMesh.Color.g, _rectMesh.Color.b, _alpha);
		_alpha += _count *Time.deltaTime;
	}
}
