/*
 * Swings the object back and forth about z. After it passes the negative limit and crosses back
 * past zero, it snaps upright and stops, and ChangeScale pulses it to 1.2 times its Awake scale
 * and back before the swing resumes.
 */
using UnityEngine;
using System.Collections;

public class WarningAnimation : MonoBehaviour {

    public float angle = 20;
    public float speed = 100;

    private int _flag = -1;

    private bool _needScale;

    private float _scale;


	// Use this for initialization
	void Awake ()
	{
	    transform.rotation = Quaternion.Euler(Vector3.zero);
	    _scale = transform.localScale.x;


	}

    IEnumerator ChangeScale()
    {
        _needScale = false;
        yield return new WaitForSeconds(0.2f);

        iTween.ScaleTo(gameObject, new Vector3(1.2f*_scale,1.2f*_scale, 1),0.6f);
        yield return new WaitForSeconds(0.4f);

        iTween.ScaleTo(gameObject, new Vector3(_scale, _scale, 1), 0.2f);

        yield return new WaitForSeconds(0.5f);
        _flag = 1;
    }
	// Update is called once per frame
	void Update ()
    {
	    // Compares the quaternion's z component, not degrees: angle 20 gives a limit of 0.111,
	    // about 12.8 degrees of turn.
	    if (transform.rotation.z > angle / 180.0f)
	    {
	        _flag = -1;
	    }
        else if(transform.rotation.z < -1 * angle/180.0f)
        {
            _needScale = true;
            _flag = 1;
        }
        else if(transform.rotation.z>0 && _needScale)
        {
            transform.rotation = Quaternion.Euler(Vector3.zero);
            _flag = 0;
            StartCoroutine(ChangeScale());
        }

	    transform.Rotate(new Vector3(0, 0, _flag* speed *Time.deltaTime));


	}
}
