using UnityEngine;

/// <summary>
/// 具有唯雪怪功能的组件

/// </summary>
public class SnowmonsterComponent : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
