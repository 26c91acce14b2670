/*
 * Component that holds a 2D size, raises delegateOnSizeChange on every set, and turns the size
 * into world bounds centred on the position.
 */
using UnityEngine;

public class Rectangle : BaseMonoBehaviour
{	
		[HideInInspector]
		[SerializeField] Vector2 _size;

		public event System.Action<Vector2> delegateOnSizeChange;

		public Vector2 Size {
				get { 
						return _size;
				}
				set { 
						_size = value;
						if (delegateOnSizeChange != null) {
								delegateOnSizeChange (value);
						}
				}
		}

		public Rect LossyBounds {
				get { 
						Vector2 c = Position;
						Vector3 s = transform.lossyScale;
						// Abs keeps the width positive under mirrored scale; for example, size 10
						// with scale -2 gives 20.
						float w = Mathf.Abs (Size.x * s.x);
						float h = Mathf.Abs (Size.y * s.y);
						return new Rect (c.x - w * 0.5f, c.y - h * 0.5f, w, h);
				}
		}
}
