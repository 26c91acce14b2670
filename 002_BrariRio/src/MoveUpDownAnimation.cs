/*
 * Rocks an object back and forth through iTween completion messages. MoveDown shifts it by
 * (deltaX, deltaY) over time seconds, and its completion calls MoveUp to shift it back by the
 * negatives. MoveUp hands control back to MoveDown only while isLoop is set; otherwise the object
 * stops where it began.
 */
using UnityEngine;

public class MoveUpDownAnimation : MonoBehaviour
{

    public float deltaX;
    public iTween.EaseType easeType = iTween.EaseType.linear;
    public bool isLoop = true;
    public float deltaY = 30;
    public float time = 0.5f;

    private void OnEnable()
    {
        MoveDown();
    }

    private void MoveDown()
    {
        iTween.MoveBy(this.gameObject, iTween.Hash("x", deltaX, "y", deltaY, "time", time,
                                                    "easetype", easeType, "oncomplete", "MoveUp"));
    }

    private void MoveUp()
    {
        if (isLoop)
        {
            iTween.MoveBy(this.gameObject, iTween.Hash("x", -1 * deltaX, "y", -1 * deltaY, "time", time,
                                                    "easetype", easeType, "oncomplete", "MoveDown"));
        }
        else
        {
            iTween.MoveBy(this.gameObject, iTween.Hash("x", -1 * deltaX, "y", -1 * deltaY, "time", time,
                                                    "easetype", easeType));
        }
    }
}
