using UnityEngine;
using System.Collections;

/// <summary>
/// The banner that announces the key wave: it pops up, stays two seconds and shrinks away.
/// </summary>
public class WaveTips : MonoBehaviour {
	public void Init() {
		gameObject.SetActive(false);
	}

	public void Show() {
		gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine(ShowAndHide());
	}

	IEnumerator ShowAndHide() {
		yield return StartCoroutine(AnimationForCoroutine.AnimationOnScaleTo(transform, 0, 1, 0.1f));
		yield return new WaitForSeconds(2f);
		yield return StartCoroutine(AnimationForCoroutine.AnimationOnScaleTo(transform, 1, 0, 0.1f));
	}
}
