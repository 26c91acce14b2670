/*
 * Base component that looks up its Transform and its sibling Rectangle, Sprite and TouchableObject
 * components on first access and caches them. It offers 2D position views and, when selected in
 * the editor, outlines the Rectangle's bounds.
 */
using UnityEngine;

public class BaseMonoBehaviour : MonoBehaviour
{
		Transform _transform;

		public new Transform transform {
				get {
						// A caught exception is only logged and leaves the cache null, so the next
						// read tries again.
						if (_transform == null) {
								try {
										_transform = base.transform;
								} catch (System.Exception ex) {
										Debug.Log (ex);
								}
						}	
						return _transform;
				}
		}

		public Vector2 Position {
				get {
						Vector3 p = transform.position;
						return new Vector2 (p.x, p.y);
				}
				set {
						// Keeps the current z, so setting a 2D position changes only x and y.
						transform.position = new Vector3 (value.x, value.y, transform.position.z);
				}
		}

		public Vector2 LocalPosition {
				get {
						Vector3 p = transform.localPosition;
						return new Vector2 (p.x, p.y);
				}
				set {
						transform.localPosition = new Vector3 (value.x, value.y, transform.localPosition.z);
				}
		}

		Rectangle _rectangle;

		public Rectangle rectangle {
				get { 
						if (_rectangle == null) {
								_rectangle = GetComponent<Rectangle> ();
						}	
						return _rectangle;
				}
		}

		Sprite _sprite;

		public Sprite sprite {
				get { 
						if (_sprite == null) {
								_sprite = GetComponent<Sprite> ();
						}
						return _sprite;
				}
		}

		TouchableObject _touchobject;

		public TouchableObject touchableObject {
				get { 
						if (_touchobject == null) {
								_touchobject = GetComponent<TouchableObject> ();
						}
						return _touchobject;
				}
		}

		void OnDrawGizmosSelected ()
		{
				// Objects without a Rectangle draw no outline.
				if (rectangle == null) {
						return;
				}
				Gizmos.color = Color.green;
				Vector2 c = rectangle.LossyBounds.center;
				Vector2 s = rectangle.Size;
				Gizmos.DrawWireCube (new Vector3 (c.x, c.y, transform.position.z), s);
		}
}
