/*
 * On Start, in edit and play mode, immediately destroys the assigned object and then this
 * component, doing nothing when nothing is assigned.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DestroyObject : MonoBehaviour {

	public Object destroyCompont;

	void Start () {
		if(destroyCompont != null){
			Object.DestroyImmediate(destroyCompont);
			Object.DestroyImmediate(this);
		}
	}

}
