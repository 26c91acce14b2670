/*
 * Pulses a marker: its scale grows from 0.5 to 1 at 0.5 per second, so one cycle lasts a second,
 * and its alpha follows the scale before both snap back to 0.5.
 */
using UnityEngine;


public class MissionPointAnimation : BaseMonoBehaviour
{
    RectMesh _rect;

    private void Awake()
    {
        _rect = sprite.meshWrapper;
        transform.localScale = new Vector3(0.5f, 0.5f, 0);
    }

    private void Update()
    {
        transform.localScale +=
            new Vector3(0.5f * Time.deltaTime, 0.5f * Time.deltaTime, 0);

        if (transform.localScale.x >= 1f)
        {
            transform.localScale = new Vector3(0.5f, 0.5f, 0);
        }
        _rect.Color = new Color(1, 1, 1,transform.localScale.x);
    }
}
