/*
 * Keeps reusable objects of type T in a free list and a busy list, and builds new ones through the
 * constructor's factory whenever more are needed. Getting an element moves it to busy and freeing
 * moves it back, and the optional WhenBusy and WhenFree callbacks run on each such move. The free
 * list can be filled up front, either at once or one element per second from a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Lantevan.Base
{
    public class Pool<T>
    {
        private List<T> _busy;
        private List<T> _free;
        private Func<T> _newT;

        private Action<T> _freeCallback;
        private Action<T> _busyCallback;

        public Pool(Func<T> newT)
        {
            _busy = new List<T>();
            _free = new List<T>();
            _newT = newT;
        }

        public Action<T> WhenFree
        {
            set { _freeCallback = value; }
        }

        public Action<T> WhenBusy
        {
            set { _busyCallback = value; }
        }

        public void IncreaseFreeElement(int count)
        {
            for (int i = 0; i < count; i++)
            {
                T t = _newT();
                _free.Add(t);
                if (_freeCallback != null)
                {
                    _freeCallback(t);
                }
            }
        }

        /// <summary>
        /// Runs only when driven as a coroutine, for example by StartCoroutine, and waits one
        /// second before creating each element, so a count of 3 finishes after about three seconds.
        /// </summary>
        public IEnumerator AddFreeElement(int count)
        {
            for (int i = 0; i < count; i++)
            {
                yield return new WaitForSeconds(1);
                T t = _newT();
                _free.Add(t);
                if (_freeCallback != null)
                {
                    _freeCallback(t);
                }
            }
        }

        /// <summary>
        /// Takes from the front of the free list, or builds a new element when that list is empty,
        /// so a call never fails for lack of free elements.
        /// </summary>
        public T GetFreeElement()
        {
            T t;
            if (_free.Count == 0)
            {
                t = _newT();
            }
            else
            {
                t = _free[0];
                _free.RemoveAt(0);
            }
            _busy.Add(t);
            if (_busyCallback != null)
            {
                _busyCallback(t);
            }
            return t;
        }

        public T GetFreeElementRandom()
        {
            T t;
            if (_free.Count == 0)
            {
                t = _newT();
            }
            else
            {
                // Range with int arguments excludes the upper bound, so with 3 free elements the
                // index is 0, 1 or 2.
                int index = UnityEngine.Random.Range(0, _free.Count);
                t = _free[index];
                _free.RemoveAt(index);
            }
            _busy.Add(t);
            if (_busyCallback != null)
            {
                _busyCallback(t);
            }
            return t;
        }

        public void FreeElement(T t)
        {
            // Remove does nothing when t is not in the busy list, and t is appended to the free
            // list either way.
            _busy.Remove(t);
            _free.Add(t);
            if (_freeCallback != null)
            {
                _freeCallback(t);
            }
        }

        public void FreeAll()
        {
            _free.AddRange(_busy);
            if (_freeCallback != null)
            {
                foreach (T t in _busy)
                {
                    _freeCallback(t);
                }
            }
            _busy.Clear();
        }

        /// <summary>
        /// Returns the pool's own list rather than a copy, so changes made through it alter the
        /// pool.
        /// </summary>
        public List<T> FreeList
        {
            get { return _free; }
        }

        public List<T> BusyList
        {
            get { return _busy; }
        }
    }
}
