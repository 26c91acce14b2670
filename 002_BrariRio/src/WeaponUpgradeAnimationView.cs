/*
 * Plays a timed weapon upgrade effect. Play is a coroutine: it shows a small light, which hands
 * over to small smoke when it ends. After 0.4 s come star particles, big smoke and four flying
 * fragments. After another 0.6 s, four light points flash one after another. Each smoke and light
 * animation hides its own object when its sequence ends.
 */
using UnityEngine;
using System.Collections;

public class WeaponUpgradeAnimationView : MonoBehaviour
{
    public SpriteAnimation bigSmoke;
    public SpriteAnimation smallSmoke;
    public GameObject starAnimation;
    public SpriteAnimation smallLight;

    public GameObject[] components;

    public GameObject prefabLight;

    /// <summary>
    /// This pool is filled once in Awake with six hidden copies of prefabLight.
    /// </summary>
    private GameObject[] lightPoints = new GameObject[6];
   
    void Awake() 
    {
        CreateSmallLights();
		bigSmoke.delegateSequenceEnd = delegate(string a) {
			bigSmoke.gameObject.SetActive(false);
		};
		smallSmoke.delegateSequenceEnd = delegate(string a) {
			smallSmoke.gameObject.SetActive(false);
		};
		smallLight.delegateSequenceEnd = delegate(string a) 
		{	
			smallLight.gameObject.SetActive(false);
			smallSmoke.gameObject.SetActive(true);
		};
    }

    /// <summary>
    /// The loop needs at least four entries in components. Each fragment starts at (0, 10, -2) with
    /// a random spin. It follows a two-point path whose x offset rd, from -100 to 99, is doubled at
    /// the second point, so the fragments fan out.
    /// </summary>
    IEnumerator ShowCompoents()
    {
		for (int i = 0; i < 4; i++) {	
			int rd = UnityEngine.Random.Range(-100, 100);
			Vector3[] path= new Vector3[]{
					new Vector3(rd - 255, -60, -6), new Vector3(rd * 2- 255, -160, -6)};
			components [i].SetActive (true);
			components [i].transform.localPosition = new Vector3 (0, 10, -2);
			components [i].transform.localRotation = Quaternion.Euler (new Vector3 (1, 1, UnityEngine.Random.Range (0, 360)));
			iTween.MoveTo (components [i], iTween.Hash (
			"path", path, 
			"time", 0.5f,
			"easetype", iTween.EaseType.linear
			));
		}
		// The wait matches the 0.5 s move, so the fragments are hidden as they arrive.
		yield return new WaitForSeconds (0.5f);
        for (int i = 0; i < 4; i++)
        {				
            components[i].SetActive(false);
		}
    }

    private void CreateSmallLights()
    {
        for (int i = 0; i < 6; i++)
        {
            GameObject go = (GameObject)GameObject.Instantiate(prefabLight);

            // Each copy is parented to this view, so the local positions set later are relative to
            // it.
            go.transform.parent = transform;
            lightPoints[i] = go;
            go.SetActive(false);
        }
    }

    private IEnumerator GenerateRandomLights()
    {
        int count = UnityEngine.Random.Range(4, 6);
		// Only the first four of the six pooled lights are used. Each appears at a random offset,
		// shrinks from 1.5 to 0 over 0.3 s and is hidden, so the flashes take 1.2 s in all.
		for (int i = 0; i < 4; i++)
        {			
			lightPoints [i].SetActive (true);
			lightPoints [i].transform.localScale = new Vector3 (1.5f, 1.5f, 1);
			lightPoints [i].transform.localPosition = new Vector3 (UnityEngine.Random.Range (-100, 100), UnityEngine.Random.Range (-50, 50), -4);
            iTween.ScaleTo(lightPoints[i], new Vector3(0, 0, 1), 0.3f);
            yield return new WaitForSeconds(0.3f);
            lightPoints[i].SetActive(false);           
        }  
    }

	/// <summary>
	/// Callers must run this with StartCoroutine. The final one-second wait keeps the coroutine
	/// alive after the lights start.
	/// </summary>
	public  IEnumerator Play()
	{
		SoundManager.GetInstance().Play("upgrade_button");

		gameObject.SetActive (true);
		smallLight.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.4f);
		starAnimation.SetActive (true);
		starAnimation.particleSystem.Play();
		bigSmoke.gameObject.SetActive (true);
        
		StartCoroutine (ShowCompoents ());

		SoundManager.GetInstance().Play("upgrade");
		
		yield return new WaitForSeconds(0.6f);
		StartCoroutine (GenerateRandomLights ());
		yield return new WaitForSeconds(1);
	}
}
