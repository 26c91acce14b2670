/*
 * Draws a number with digit sprites. On first use it creates maxLength sprites, index 0 at the
 * origin being the ones digit and each later one offset further along x. ShowValue turns on only
 * the sprites a number needs. Values of zero or below show a single 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberCreater : MonoBehaviour {
	public int maxLength = 7;
	public TextureRegion[] digit = new TextureRegion[10];
	public float offset = -10f;
	public int defaltValue;

	private List<Sprite> _digits;
	private int _currValue;

	void Awake () {
	}

	void InitialNumbers () {
		_digits = new List<Sprite> ();
		for (int i = 0; i < maxLength; i++) {
			Sprite s = Sprite.CreateSprite (digit [0]);
			s.transform.parent = gameObject.transform;
			// With offset -10, each higher digit sits 10 units left of the previous one.
			s.transform.localPosition = Vector3.zero + new Vector3 (offset * i, 0, 0);
			s.transform.localScale = Vector3.one;
			_digits.Add (s);
			_digits [i].gameObject.SetActive (false);
		}
	}

	public void ShowValue (int number) {
		gameObject.SetActive (true);
		try {
			if (_digits == null) {
				InitialNumbers ();
			} else if (_currValue == number) {
				return;
			}

			for (int i = 0; i < maxLength; i++) {
				_digits [i].gameObject.SetActive (false);
			}
			
			_currValue = number;
			
			if (number <= 0) {
				_digits [0].gameObject.SetActive (true);
				_digits [0].SetImageRegion (digit [0]);
				return;
			}
			
			int length = 1;
			int num = number / 10;
			int temp = 0;
			while (num != 0) {
				length ++;
				num /= 10;
				temp ++;
			}
			int k = 0;
			// Peels off the lowest digit each pass. For 407, index 0 shows 7, index 1 shows 0 and
			// index 2 shows 4. A number longer than maxLength runs past the list, and the catch
			// swallows that error, leaving the first maxLength digits shown.
			while (number != 0) {
				_digits [k].gameObject.SetActive (true);
				_digits [k].SetImageRegion (digit [number % 10]);
				number /= 10;
				k ++;
			}
		} catch (System.Exception) {
		}
	}

	public void SetColor (Color c) {
		// Includes inactive children, so hidden digits get the colour too. The gradient is turned
		// off first.
		RectMesh[] rects = GetComponentsInChildren<RectMesh> (true);
		for (int i = 0; i < rects.Length; i++) {
			rects [i].isColorGradual = false;
			rects [i].Color = c;
		}
	}
	
	public void SetColor (Color colorUp, Color colorDown) {
		RectMesh[] rects = GetComponentsInChildren<RectMesh> (true);
		for (int i = 0; i < rects.Length; i++) {
			// Applies a vertical gradient from colorUp to colorDown to every digit, including
			// inactive ones.
			rects [i].gradientDirection = GradientDirection.VERTICAL;
			rects [i].isColorGradual = true;
			rects [i].ApplyGradient (colorUp, colorDown);
		}
	}
}
