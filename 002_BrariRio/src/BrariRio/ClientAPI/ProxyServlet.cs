/*
 * Converts between the byte-level servlet interface used by the transport and a TBase servlet, and
 * also holds a static log sink. ProxyServlet decodes an incoming data type and bytes into a TBase
 * with the factory, then calls the wrapped servlet. For requests it writes the reply's index and
 * serialized bytes into the Response the caller supplies. ConnectorLogger forwards tag and message
 * to the single registered callback.
 */
using BrariRio.Message;
using Thrift.Protocol;

namespace BrariRio.ClientAPI
{
    internal class ProxyServlet : BrariRio.IServlet
    {
        IServlet gServlet;
        IGameMessageFactory messageFactory;

        public ProxyServlet(IServlet servlet, IGameMessageFactory factory)
        {
            gServlet = servlet;
            messageFactory = factory;
        }

        public int getID()
        {
            return gServlet.getID();
        }

        /// <summary>
        /// Fills the caller's Response instead of returning one. The reply's factory index, cast to
        /// ushort, becomes its DataType.
        /// </summary>
        public void onRequest(ushort dataType, byte[] requestBuf, Response response)
        {
            TBase request = messageFactory.create(dataType, requestBuf);
            TBase reply = gServlet.onRequest(request);
            response.DataType = (ushort)messageFactory.getIndex(reply);
            response.Data = messageFactory.serialize(reply);
        }

        public void onInfo(ushort dataType, byte[] request)
        {
            TBase info = messageFactory.create(dataType, request);
            gServlet.onInfo(info);
        }
    }

    public class ConnectorLogger
    {
        private static onLogger loggerCallback = null;

        private static object logLock = new object(); // This object is ONLY for lock

        /// <summary>
        /// Does nothing until a callback is registered. The callback runs while logLock is held, so
        /// concurrent log calls reach it one at a time and a registration waits for any call in
        /// progress.
        /// </summary>
        public static void log(string tag, string message)
        {
            lock (logLock)
            {
                if (loggerCallback != null)
                {
                    loggerCallback(tag, message);
                }
            }
        }

        public static void regLoggerCallback(onLogger callback)
        {
            lock (logLock)
            {
                loggerCallback = callback;
            }

        }

    }
}
