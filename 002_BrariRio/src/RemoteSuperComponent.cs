/*
 * Empty component; Start and Update do nothing.
 */
using UnityEngine;

public class RemoteSuperComponent : MonoBehaviour
{

	void Start () {
	}

    void Update () {
	
	}
}
