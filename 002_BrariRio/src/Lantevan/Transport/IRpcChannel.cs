/*
 * StartInvokeJSON takes a service name and a JSON string and returns a Unity Coroutine a caller
 * can yield on; text and isDone are read-only.
 */
using UnityEngine;

namespace Lantevan.Transport
{
    public interface IRpcChannel
    {
        Coroutine StartInvokeJSON(string service, string jsonContent);

        string text { get; }

        bool isDone { get; }
    }
}
