using UnityEngine;

public class Transformer : MonoBehaviour {
    public GameObject leaf;

    void Awake() {
    }

	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // The leaf turns a fixed 10 degrees per frame, so its speed follows the frame rate.
        leaf.transform.Rotate(new Vector3(0, 0, 10));
	}
}
