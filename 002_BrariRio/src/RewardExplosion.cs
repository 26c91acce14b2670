/*
 * Plays a reward explosion built from three child objects: a sprite animation, a growing circle
 * and a white mask. Awake wires the animation's callbacks. At frame 3 the screen shakes and the
 * mask starts fading in. At the end of the sequence the animation fades out through SlowDisappear
 * and then hides itself. Play resets and starts everything. When the mask reaches 0.7 alpha, the
 * whole object is deactivated.
 */
using UnityEngine;
using System.Collections;
using System;

public class RewardExplosion : MonoBehaviour 
{
	private GameObject _circle;
	private SpriteAnimation _explosion;
    private RGBARectangle _mask;

	private float _alpha;
	
	/// <summary>
	/// This is read once when the component is created, so the mask fades by a fixed step per frame
	/// that does not follow later frame times.
	/// </summary>
	private float _count = Time.deltaTime;
	
	/// <summary>
	/// Invoked at the start of Play, before the animation runs.
	/// </summary>
	public Action delegateEnd;

	void Awake ()
    {
        explosion.delegateSequenceMiddle += delegate(int index)
        {
            if (index == 3)
            {
                BackgroundController.Shake();
                StartCoroutine("ShowMask");
            }
        };
        explosion.delegateSequenceEnd = delegate(string obj) 
        {
            explosion.Stop();
            explosion.GetComponent<SlowDisappear>().StartDisappearAction(true);
        };
        explosion.GetComponent<SlowDisappear>().delegateEndOfDead = delegate()
        {
            explosion.gameObject.SetActive(false);
        };
        // The explosion stays hidden until Play is called.
        explosion.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Each of these properties finds its child by name on first use and caches it, so the child
	/// names must match the hierarchy.
	/// </summary>
	private GameObject circle
	{
		get 
		{
			if (_circle == null)
				_circle = transform.Find("Circle").gameObject;
			return _circle;
		}
	}
	
	private SpriteAnimation explosion
	{
		get 
		{
			if(_explosion == null)
				_explosion = transform.Find("Explosion").GetComponent<SpriteAnimation>();
			return _explosion;
		}
	}

    private RGBARectangle mask
    {
        get
        {
            if (_mask == null)
            {
                _mask = transform.Find("Mask").GetComponent<RGBARectangle>();
            }

            return _mask;
        }
    }
	
	public void Play()
	{
        explosion.gameObject.SetActive(true);
	    
		if (delegateEnd != null)
		{
			delegateEnd();
		}
	
        mask.gameObject.SetActive(false);
		explosion.Play();
		circle.transform.localScale = new Vector3(1, 1, 1);
		// The circle grows by 20 times the frame time on each axis, every frame. It has no end
		// condition of its own.
		StartCoroutine("ShowCircle");
	}
	
	private IEnumerator ShowCircle()
	{
		while (true)
		{
			circle.transform.localScale += new Vector3(Time.deltaTime * 20, Time.deltaTime * 20, 0);
            yield return true;	
        }
	}

    private IEnumerator ShowMask()
    {
        mask.gameObject.SetActive(true);
        _alpha = 0f;
         
        while (_alpha <= 0.7f)
        {
            mask.meshWrapper.Color = new Color(1f,1f,1f,_alpha);
            _alpha += _count;
            yield return true;
        }
        // Deactivating this object also stops its running coroutines, which ends the circle
        // growth.
        gameObject.SetActive(false);
    }
}
