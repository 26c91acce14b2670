/*
 * Makes a prompt blink by changing its RectMesh alpha every frame at half a unit per second. It
 * turns downward at 1.1 and back upward at 0.4, so each sweep takes 1.4 seconds.
 */
using UnityEngine;

public class TouchToContinueView : MonoBehaviour {
	private RectMesh _rectmesh;
	private float    _alpha;

	private float   to = 0.4f;
	private float   speed = 0.5f;
	
	void Awake(){
		_rectmesh = GetComponent<RectMesh>();
		_rectmesh.Color = new Color(1,1,1,1);
		_alpha = 1f;
	}
	
	
	void Update () {
		if(_rectmesh.Color.a >= 1.1f){
			_alpha = -1;
		}
		if(_rectmesh.Color.a <= to){
			_alpha = 1f;
		}
		AnimationForCoroutine.SetObjectColor(transform,_rectmesh.Color + new Color(0.7f,1f,1f,_alpha*Time.deltaTime*speed));
	}
}
