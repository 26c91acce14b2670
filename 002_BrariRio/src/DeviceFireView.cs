/*
 * Only holds references to two fire objects and a smoke particle system.
 */
using UnityEngine;

public class DeviceFireView : MonoBehaviour
{
    public GameObject fire1;
    public GameObject fire2;
    public ParticleSystem smoke;
}
