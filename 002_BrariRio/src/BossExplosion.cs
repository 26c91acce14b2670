/*
 * Plays the boss explosion: nine small blasts, one every 0.2 s, followed by one large final blast.
 * Awake builds the nine small blasts from PrefabExplosionSmall on a 3×3 grid and immediately calls
 * SetVisible(true), so the sequence starts as soon as the object is created.
 * delegateMiddleOfExplosion fires after the ninth small blast. delegateEndOfExplosion fires when
 * the final animation ends, and the object then deactivates itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 爆炸特型
/// </summary>
public class BossExplosion : MonoBehaviour {
    public GameObject PrefabExplosionSmall;

    private List<GameObject> _explosionSmallList;
    private GameObject _explosionBig;

    private SpriteAnimation _endExplosion;
    private SpriteAnimation endExplosion {
        get {
            if (_endExplosion == null) {
                _endExplosion = transform.Find("EndExplosion").GetComponent<SpriteAnimation>();
            }
            return _endExplosion;
        }
    }


    /// <summary>
    /// Grid cells 0–8 in firing order: the i-th blast to fire goes to cell index[i].
    /// </summary>
    private int[] index = new int[] { 8, 5, 6, 1, 3, 0, 2, 4, 7 };

    public Action delegateEndOfExplosion;
    public Action delegateMiddleOfExplosion;

	void Awake () {
        InitExplosionSmall();
        SetVisible(true);
	}
	
    private void InitExplosionSmall() {
        _explosionSmallList = new List<GameObject>();
        endExplosion.gameObject.SetActive(false);
        for (int i = 0; i < 9; i++) {
            GameObject temp = Instantiate(PrefabExplosionSmall) as GameObject;
            float size = 1.5f;
            temp.transform.localScale = new Vector3(size, size, 1f);
            _explosionSmallList.Add(temp);
            temp.transform.parent = this.transform;
            // Cell c goes to x = -80 + (c % 3) × 70 and y = -(c / 3) × 70. For example, the first
            // blast, cell 8, lands at (60, -140). Depth comes from Random.Range(-3, -6) with int
            // arguments.
            temp.transform.localPosition = new Vector3(-80 + index[i] % 3 * 70, -(index[i] / 3) * 70, UnityEngine.Random.Range(-3, -6));
            temp.SetActive(false);
        }
    }

    public void SetVisible(bool isVisible) {
        Debug.Log("-----------explosion-----------" + isVisible);
        this.gameObject.SetActive(isVisible);
        if (isVisible) {
            endExplosion.gameObject.SetActive(false);
            StartCoroutine("ShowExplosion");
        }
    }

    /// <summary>
    /// The nine 0.2 s waits put the middle callback about 1.8 s after the start.
    /// </summary>
    private IEnumerator ShowExplosion() {
        for (int i = 0; i < 9; i++) {
            GameObject temp = _explosionSmallList[i];
            SoundManager.GetInstance().Play("explosion", 1f);
            _explosionSmallList[i].SetActive(true);
            _explosionSmallList[i].GetComponent<SpriteAnimation>().Play();
            yield return new WaitForSeconds(0.2f);
        }
        if (delegateMiddleOfExplosion != null) {
            delegateMiddleOfExplosion();
        }
        endExplosion.gameObject.SetActive(true);
        // The end handler is set after the final blast is activated. It is replaced on every run,
        // so it fires once per sequence.
        endExplosion.delegateSequenceEnd = (name) => {
            if (delegateEndOfExplosion != null) {
                delegateEndOfExplosion();
            }
            this.gameObject.SetActive(false);
        };
    }

    private void MiddleAction(int index) {
        if (index == 2) {
            if (delegateEndOfExplosion != null) {
                delegateEndOfExplosion();
            }
        }
    }

    void OnDestroy() {
    }
    
    void Update () {
	
    }
}
