/*
 * Spins its object about z at speed degrees per real second and, when enableFade is set, moves
 * mesh alpha up or down at one unit per second, reversing once it goes above 1 or below 0. Real
 * time keeps both running even when the game time scale is zero.
 */
using UnityEngine;

public class LightRotateAnimation : MonoBehaviour
{
    public int speed = 60;
    public bool enableFade = true;

    private RectMesh _mesh;
    private float _time;
    private int _flag = 1;

    private void Awake()
    {
        _mesh = this.GetComponent<RectMesh>();
        _time = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        this.transform.Rotate(new Vector3(0, 0, (Time.realtimeSinceStartup - _time) * speed));
        if (_mesh.Color.a < 0)
        {
            _flag = 1;
        }
        else if (_mesh.Color.a > 1)
        {
            _flag = -1;
        }
        if (enableFade)
        {
            _mesh.Color += new Color(1, 1, 1, (Time.realtimeSinceStartup - _time) * _flag);
        }
        _time = Time.realtimeSinceStartup;
    }
}
