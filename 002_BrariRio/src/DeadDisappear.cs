/*
 * Fetches the GAF movie clip from the ZEOGAFCreator on the same object on first access and caches
 * it.
 */
using UnityEngine;
using GAF.Core;

public class DeadDisappear : MonoBehaviour
{
    private GAFMovieClip _clip;

    private GAFMovieClip clip
    {
        get
        {
            if (_clip == null)
            {
                _clip = GetComponent<ZEOGAFCreator>().clip;
            }
            return _clip;
        }
    }

    public void DisAppear()
    {
    }
}
