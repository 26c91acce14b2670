using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Lantevan.Transport
{
    /// <summary>
    /// Posts the JSON content to baseUrl + service; text is the reply body, or null when the
    /// request failed.
    /// </summary>
    public class HttpRpcChannel : IRpcChannel
    {
        private readonly string _baseUrl;
        private string _text;
        /// <summary>
        /// True before any call, so a channel that was never started reads as done.
        /// </summary>
        private bool _isDone = true;

        public HttpRpcChannel(string baseUrl)
        {
            _baseUrl = baseUrl;
        }

        public Coroutine StartInvokeJSON(string service, string jsonContent)
        {
            _isDone = false;
            // Reset before starting, so a reused channel does not show the previous reply while
            // the new one is pending.
            _text = null;
            return FTTransportRunner.RunCoroutine(RoutineInvoke(service, jsonContent));
        }

        public string text
        {
            get { return _text; }
        }

        public bool isDone
        {
            get { return _isDone; }
        }

        private IEnumerator RoutineInvoke(string service, string jsonContent)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["Content-Type"] = "application/json";
            // Passing post data makes WWW send a POST.
            WWW www = new WWW(_baseUrl + service, Encoding.UTF8.GetBytes(jsonContent), headers);
            yield return www;

            if (www.error != null)
            {
                Debug.Log(www.error);
            }
            else
            {
                _text = www.text;
            }
            // Set on both the error and success paths, so pollers always stop waiting.
            _isDone = true;
        }
    }
}
