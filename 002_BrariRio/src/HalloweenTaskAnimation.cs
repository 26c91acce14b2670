/*
 * Bobs a task icon between local heights 0 and 15. Each time it comes back down, it plays a burst:
 * the light sprite animation, plus a bottom ring that is scaled up to 2 times while it fades out.
 * Awake randomises the starting direction and height, so several copies move out of step.
 */
using System;
using UnityEngine;

public class HalloweenTaskAnimation : MonoBehaviour
{
    public GameObject bottomCircle;
    public GameObject taskIcon;
    public SpriteAnimation taskIconLight;

    private int _flag = 1;

    private void Awake()
    {
        int direction = UnityEngine.Random.Range(0, 2);
        if (direction == 0)
        {
            _flag = -1;
        }
        else
        {
            _flag = 1;
        }

        // Random.Range with ints excludes the upper bound, so the start height is a whole number
        // from 1 to 14.
        taskIcon.transform.localPosition = new Vector3(0, UnityEngine.Random.Range(1, 15), -3);

        if (taskIconLight != null)
        {
            // Stops the light animation at the end of its sequence, so it does not repeat until
            // the next Play.
            taskIconLight.delegateSequenceEnd = (string obj) =>
            {
                taskIconLight.Stop();
            };
        }
    }

    private void Play()
    {
        bottomCircle.SetActive(true);
        taskIconLight.gameObject.SetActive(true);
        taskIconLight.Play();
        iTween.ScaleTo(this.bottomCircle, new Vector3(2f, 2f, 1), 0.5f);
        bottomCircle.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        bottomCircle.GetComponent<RectMesh>().Color = Color.white;
        StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(bottomCircle.transform, 0.55f, 1f, 0f));
    }

    private void Update()
    {
        if (_flag == 1)
        {
            if (taskIcon.transform.localPosition.y >= 15f)
            {
                _flag = -1;
            }
        }

        if (_flag == -1)
        {
            if (taskIcon.transform.localPosition.y <= 0f)
            {
                Play();
                _flag = 1;
            }
        }
        taskIcon.transform.position += new Vector3(0, Time.deltaTime * 20 * _flag, 0);
    }
}
