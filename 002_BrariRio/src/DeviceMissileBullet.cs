/*
 * Flies a missile along a Bezier curve from its local position to a set target, then swaps in an
 * explosion effect. SetTarget must run before the object updates, since Move reads the curve each
 * frame; on arrival Explosion shows the effect, hides the missile and invokes delegateExplosion.
 */
using UnityEngine;
using System;

public class DeviceMissileBullet : BaseMonoBehaviour {
	public SpriteAnimation prefabExplosion;
	private Bezier _bezier;
	private float _startTime;
	private Vector3 _lastPosition;
	private Vector3 _targetPosition;
	public Action delegateExplosion;
	private bool _isArriveTarget;
	private GameObject _animation;
	
	void Awake(){
		// The explosion object is made once per missile, parented beside it and kept hidden until
		// Explosion moves it into place.
		_animation = (GameObject)GameObject.Instantiate(PrefabAssetManager.Load("Local/DeviceShow/DeviceMissileExplosion", typeof(GameObject), false) as GameObject, transform.position, transform.rotation);
		_animation.transform.parent = transform.parent;
		_animation.SetActive(false);
	}
	
	
	public void SetTarget(Vector3 targetPosition){
		_targetPosition = targetPosition;
		// Both control points hold half the offset to the target, keeping the start depth; e.g.
		// start (0,-35) and target (100,200) give control points (50,117.5) and end (100,200).
		_bezier = new Bezier(transform.localPosition, 
			new Vector3((targetPosition.x - transform.localPosition.x)/ 2, (targetPosition.y - transform.localPosition.y)/2, transform.localPosition.z), 
			new Vector3((targetPosition.x - transform.localPosition.x)/2, (targetPosition.y - transform.localPosition.y)/2, transform.localPosition.z),
			new Vector3(targetPosition.x, targetPosition.y, transform.localPosition.z));
		_startTime = 0;
		_lastPosition = transform.localPosition;
		_isArriveTarget = false;
	}
	
	private void Move(){
		if(_isArriveTarget == false){
			// The curve parameter grows by 0.8 per second of frame time.
			_startTime += Time.deltaTime * 0.8f;
			transform.localPosition = new Vector3(_bezier.GetPointAtTime(_startTime).x, 
				_bezier.GetPointAtTime(_startTime).y,
				transform.localPosition.z);
			// Facing follows the step just taken, so the missile points along its path.
			transform.up = new Vector3(transform.localPosition.x - _lastPosition.x,transform.localPosition.y - _lastPosition.y,0);
			_lastPosition = transform.localPosition;
			// Arrival needs y no more than 10 below the target, and x within 10 either side; Move
			// does nothing once _isArriveTarget is set.
			if(transform.localPosition.y >= _targetPosition.y - 10){
				if(transform.localPosition.x < _targetPosition.x + 10)
					if(transform.localPosition.x > _targetPosition.x - 10){
						_isArriveTarget = true;
						Explosion();
					}
			}
		}
	}
	
	private void Explosion(){
		
		_animation.SetActive(true);
		_animation.transform.position = transform.position;
		gameObject.SetActive(false);
		if(delegateExplosion != null){
			delegateExplosion();
		}
	}
	
	void Update () {
		Move();
	}
}
