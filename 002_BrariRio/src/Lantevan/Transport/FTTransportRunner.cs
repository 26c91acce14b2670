using System.Collections;
using UnityEngine;

namespace Lantevan.Transport
{
    /// <summary>
    /// Runs the ad client's coroutines on a hidden object that survives scene loads, so static
    /// callers can start and yield on them.
    /// </summary>
    public class FTTransportRunner : MonoBehaviour
    {
        private static FTTransportRunner _instance;

        public static Coroutine RunCoroutine(IEnumerator routine)
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("FTTransportRunner");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<FTTransportRunner>();
            }
            return _instance.StartCoroutine(routine);
        }
    }
}
