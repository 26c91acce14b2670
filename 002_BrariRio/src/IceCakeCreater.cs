using UnityEngine;
using System.Collections;

/// <summary>
/// Drops ice cakes on the battlefield while the ice boss fights: one every few seconds at a random
/// place, falling from above the screen.
/// </summary>
public class IceCakeCreater : MonoBehaviour {
	public GameObject iceCakePrefab;

	private const float FALL_HEIGHT = 400f;

	public void Show() {
		gameObject.SetActive(true);
		StartCoroutine(CreateIceCakes());
	}

	public void Hide() {
		StopAllCoroutines();
		gameObject.SetActive(false);
	}

	IEnumerator CreateIceCakes() {
		while (true) {
			yield return new WaitForSeconds(Random.Range(3f, 6f));
			GameObject cake = (GameObject)Instantiate(iceCakePrefab);
			cake.transform.parent = transform;
			cake.transform.position = new Vector3(Random.Range(-380f, 380f), Random.Range(-120f, 200f) + FALL_HEIGHT, -100);
			cake.GetComponent<IceCake>().Show(FALL_HEIGHT);
			// The landed cake stays on its last frame; it is cleared after a while.
			Destroy(cake, 3f);
		}
	}
}
