/*
 * Holds a grenade image reference; its update does nothing.
 */
using UnityEngine;

public class GrenadeMove : MonoBehaviour
{
    public GameObject grenadeImage;

    void Update()
    {

    }
}
