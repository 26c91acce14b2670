/*
 * An empty ScriptableObject type with no fields or behavior of its own.
 */
using UnityEngine;

public class ZombiePort : ScriptableObject
{
}
