/*
 * Sets a task-type icon sprite from one of three region arrays, using element 1 for the open state
 * and element 0 otherwise.
 */
using UnityEngine;

public class ItemIcon : MonoBehaviour
{//每日任务和挑战任务时用到的类型图标
    public TextureRegion[] icon0;
    public TextureRegion[] icon1;
    public TextureRegion[] icon2;

    /// <summary>
    /// Fetched from this GameObject on first use and then cached.
    /// </summary>
    private Sprite _iconSprite;
    private Sprite iconSprite
    {
        get
        {
            if (_iconSprite == null)
                _iconSprite = GetComponent<Sprite>();
            return _iconSprite;
        }
    }

    private int _index;

    public void SetIcon(int index, bool isOpen = false)
    {//图标的两个状态 进行中和已解锁未达成
        // The index is stored so that SetState can later change only the open state.
        _index = index;
        int state;
        if (isOpen) state = 1;
        else state = 0;

        switch (index)
        {
            case 0:
                iconSprite.SetImageRegion(icon0[state]);
                break;
            case 1:
                iconSprite.SetImageRegion(icon1[state]);
                break;
            case 2:
                iconSprite.SetImageRegion(icon2[state]);
                break;
            // Indexes outside 0–2 fall back to the icon0 set.
            default:
                iconSprite.SetImageRegion(icon0[state]);
                break;
        }
    }

    public void SetState(bool isOpen)
    {
        int state;
        if (isOpen) state = 1;
        else state = 0;

        // Uses the index from the last SetIcon call; before any such call it is 0, which selects
        // icon0.
        switch (_index)
        {
            case 0:
                iconSprite.SetImageRegion(icon0[state]);
                break;
            case 1:
                iconSprite.SetImageRegion(icon1[state]);
                break;
            case 2:
                iconSprite.SetImageRegion(icon2[state]);
                break;
            default:
                iconSprite.SetImageRegion(icon0[state]);
                break;
        }
    }
}
