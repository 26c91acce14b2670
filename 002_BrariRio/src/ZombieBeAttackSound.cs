using UnityEngine;

/// <summary>
/// An AudioSource is added automatically wherever this is attached.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class ZombieBeAttackSound : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
    
    }
	
    // Update is called once per frame
    void Update ()
    {
    
    }
}
