/*
 * Tags a weather effect prefab with the weather type it shows.
 */
using UnityEngine;

public class Weather : MonoBehaviour
{
    public WeatherType type;
}
