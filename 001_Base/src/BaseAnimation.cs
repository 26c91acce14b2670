/*
 * Holds animation settings and play state. Play sets the running flag and can store an end
 * callback, Stop clears the flag and fires that callback, and subclasses do their work in
 * ExcuteOn.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseAnimation
{
		public delegate void DelegateAnimEnd ();

		public string name;
		public float duration = 1f;
		public WrapMode wrapMode = WrapMode.Once;
		public AnimationCurve curve;

		[SerializeField] protected bool _isPlaying = false;

		public bool isPlaying {
				get { return _isPlaying; }
		}

		protected float _timeCount = 0f;
		protected bool _firstExcute = true;
		DelegateAnimEnd delegateAnimEnd;

		public void Play ()
		{
				_isPlaying = true;
				_firstExcute = true;
		}

		public void Play (DelegateAnimEnd whenAnimEnd)
		{
				// A later Play without a callback keeps this one stored, so it still fires on the
				// next Stop.
				delegateAnimEnd = whenAnimEnd;
				_isPlaying = true;
				_firstExcute = true;
		}

		public void Stop ()
		{
				_isPlaying = false;
				_firstExcute = true;
				// Cleared before the call, so the callback runs at most once per Play.
				if (delegateAnimEnd != null) {
						DelegateAnimEnd callback = delegateAnimEnd;
						delegateAnimEnd = null;
						callback ();
				}
		}

		public virtual void ExcuteOn (MonoBehaviour target)
		{
		}
}
