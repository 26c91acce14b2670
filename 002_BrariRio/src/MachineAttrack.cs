/*
 * Drives a device's visual glow. The light and the area ring fade in and out together, and the
 * ring is sized to the device's attractive radius once Start runs.
 */
using UnityEngine;
[RequireComponent(typeof(Obstacle))]
public class MachineAttrack : BaseMonoBehaviour
{
    public RectMesh light;//灯发光
    public GameObject body_up;//机器底部
    public RectMesh area_light;//区域发光

    private Obstacle _obs;               //得到此设施的属性
    private float _t;                    //计算时间
    private int _flag;                  //判定放大还是缩小

    void Awake()
    {
        _obs = GetComponent<Obstacle>();
        _flag = 1;
        light.Color = new Color(1, 1, 1, 0);
        area_light.Color = new Color(1, 1, 1, 0);
    }
    void Start()
    {
        // Scale is radius * 2 / 150, so a radius of 75 gives scale 1 and a radius of 150 gives 2.
        area_light.transform.localScale = new Vector3(_obs.attractiveRadius * 2 / 150, _obs.attractiveRadius * 2 / 150, 1);//吸引半径
    }

    public void LightFlashing()
    {
        // The direction flips below alpha 0 and above 0.8, and alpha changes by 1 per second.
        // Because of that, alpha can overshoot either bound by up to one frame's step.
        if (light.Color.a < 0)
        {
            _flag = 1;
        }
        else if (light.Color.a > 0.8)
        {
            _flag = -1;
        }
        light.Color += new Color(0, 0, 0, Time.deltaTime * _flag);
        area_light.Color += new Color(0, 0, 0, Time.deltaTime * _flag);
    }

    void Update()
    {
        LightFlashing();
    }

}
