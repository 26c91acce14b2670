/*
 * Each frame, slides its object by device tilt times frame time and speed, keeping a per-axis
 * running offset that limits how far it can travel outward.
 */
using UnityEngine;

public class Accelerometer : MonoBehaviour
{
		public int speed = 10;
		public float moveLimit = 50;
		private float _countX = 0;
		private float _countY = 0;

		public void Move ()
		{

				Vector3 dir = Vector3.zero;

				dir.x = Input.acceleration.x;
				dir.y = Input.acceleration.y;
				// Once the offset on an axis reaches ±moveLimit, only tilt back toward the centre
				// still moves the object on that axis.
				if (_countX <= -moveLimit && dir.x < 0 || _countX >= moveLimit && dir.x > 0) {
						dir.x = 0;
				}

				if (_countY <= -moveLimit && dir.y < 0 || _countY >= moveLimit && dir.y > 0) {
						dir.y = 0;
				}

				dir *= Time.deltaTime;

				gameObject.transform.Translate (dir * speed);

				_countX += dir.x;
				_countY += dir.y;
		}

		private void Update ()
		{
				Move ();
		}
}
