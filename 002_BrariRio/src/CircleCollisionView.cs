/*
 * Plays a hit effect: a sprite animation that hides itself when its sequence ends, and optionally
 * a ring that scales from 0.2 to 1.6 in 0.3 s. The ring fades out over 0.6 s, and then the whole
 * object is hidden. The object is activated before the coroutine starts, so Play can be called
 * while it is inactive.
 */
using System.Collections;
using UnityEngine;

public class CircleCollisionView : MonoBehaviour
{
    public SpriteAnimation ani;
    public GameObject circle;

    bool _enableCircle = false;

    void Awake()
    {
        ani.delegateSequenceEnd = delegate(string obj)
        {
            ani.gameObject.SetActive(false);
        };
    }

    public void Play(bool enableCircle)
    {
        _enableCircle = enableCircle;

        ani.gameObject.SetActive(true);
        ani.Play();
        if (_enableCircle)
        {
            circle.gameObject.SetActive(true);
            circle.transform.localScale = new Vector3(0.2f, 0.2f, 1);
            iTween.ScaleTo(circle, new Vector3(1.6f, 1.6f, 1), 0.3f);
        }
        else
        {
            circle.gameObject.SetActive(false);
        }
        gameObject.SetActive(true);
        StartCoroutine(PlayCoroutine());
    }

    private IEnumerator PlayCoroutine()
    {
        yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(circle.transform, 0.6f, 1, 0));
        gameObject.SetActive(false);
    }
}
