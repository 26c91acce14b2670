/*
 * Lets callers exchange Thrift TBase messages with a server over a TcpGameClient that only handles
 * a data type number plus bytes. Outgoing messages are serialized by the IGameMessageFactory and
 * carry the factory's index as their data type. Reply callbacks turn the returned type and bytes
 * back into a TBase before calling the caller's onMessage. Registered servlets are wrapped in
 * ProxyServlet so incoming traffic is converted the same way. Timeout, host, port, connect
 * callbacks and the auto-connect flag are static fields, so every Client in the process shares
 * them.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;

using Thrift.Protocol;

using BrariRio.API;
using BrariRio.Message;
using BrariRio.ClientAPI;


namespace BrariRio.ClientAPI
{
    public class Client : IClient
    {
        /// <summary>
        /// Because these fields are static, connect(host, port, ...) and the timeout constructor
        /// overwrite them for every Client instance, not only this one.
        /// </summary>
        static Action<Object> connCallback;
        static Action<Object> autoConnCallback;
        static int REQUEST_TIMEOUT = 8;
        static string HOST_NAME = "127.0.0.1";
        static int PORT_NUM = 10000;
        static bool bTryAutoConnect = false;


        /// <summary>
        /// Keeps the high-level servlets by type next to the wrapped copies handed to
        /// tcpGameClient. Registration code guards it by locking the dictionary itself.
        /// </summary>
        Dictionary<uint, IServlet> servlets = new Dictionary<uint, IServlet>();

        AutoResetEvent autoEvent = new AutoResetEvent(false);
        TcpGameClient tcpGameClient = null;
        IGameMessageFactory messageFactory;

        onDisconnect discCallback = null;

        // Register server disconnect callback, not action on client disconnect.
        public void regDisconnect(onDisconnect discCallback)
        {
            // Stored first so getDiscCallback returns it in any case. It is forwarded only while
            // tcpGameClient is set, which both constructors do.
            this.discCallback = discCallback;


            // if has connect, register to lower client. 
            if (tcpGameClient != null)
            {
                tcpGameClient.regDisconnect(this.discCallback);
            }
        }

        public onDisconnect getDiscCallback()
        {
            return discCallback;

        }

        /// <summary>
        /// A non-null callback is stored and turns auto-connect on. Null only turns the flag off
        /// and leaves any earlier callback stored. The status argument is not kept.
        /// </summary>
        public void setAutoConnectCallback(Action<Object> callback, Object status)
        {
            if (callback != null)
            {
                autoConnCallback = callback;
                bTryAutoConnect = true;
            }

            else
            {
                bTryAutoConnect = false;
            }

        }

        /// <summary>
        /// Pause and resume change only the shared flag and leave the stored auto-connect callback
        /// alone.
        /// </summary>
        public void pauseAutoConnect()
        {
            bTryAutoConnect = false;
        }

        public void resumeAutoConnect()
        {

            bTryAutoConnect = true;
        }

        public Client(IGameMessageFactory messageFactory)
        {
            this.messageFactory = messageFactory;
            tcpGameClient = new TcpGameClient(REQUEST_TIMEOUT);
        }

        /// <summary>
        /// Writes the static REQUEST_TIMEOUT, so Clients built later with the one-argument
        /// constructor also get this timeout.
        /// </summary>
        public Client(int reqtimeout, IGameMessageFactory messageFactory)
        {
            this.messageFactory = messageFactory;
            REQUEST_TIMEOUT = reqtimeout;
            tcpGameClient = new TcpGameClient(REQUEST_TIMEOUT);
        }


        /// <summary>
        /// Wraps the servlet so tcpGameClient can deliver a raw data type and bytes to it. Each
        /// call builds a new wrapper.
        /// </summary>
        BrariRio.IServlet buildLowServlet(IServlet servlet)
        {
            BrariRio.IServlet lowServlet = new ProxyServlet(servlet, messageFactory);
            return lowServlet;
        }

        /// <summary>
        /// Connects to tcpGameClient's default endpoint, and the lambda only forwards to callback.
        /// lock(this) keeps this from interleaving with the other connect overload and stop on the
        /// same instance.
        /// </summary>
        public void connect(Action<Object> callback, Object status)
        {

            lock (this)
            {
                Action<Object> callBackObj = (param =>
                {
                    callback(param);
                });

                tcpGameClient.connect(callBackObj, status);
            }

        }

        /// <summary>
        /// Saves host, port and callback in the static fields before connecting, so they hold the
        /// last attempt made by any Client.
        /// </summary>
        public void connect(string host, int port, Action<Object> callback, Object status)
        {

            lock (this)
            {
                HOST_NAME = host;
                PORT_NUM = port;
                connCallback = callback;

                tcpGameClient.connect(host, port, connCallback, status);

            }

        }

        public void disconnect()
        {
            bTryAutoConnect = false;
            tcpGameClient.disconnect();
        }

        /// <summary>
        /// Does what disconnect does, but under lock(this), so it cannot run in the middle of a
        /// connect on this instance.
        /// </summary>
        public void stop()
        {
            lock (this)
            {
                bTryAutoConnect = false;

                disconnect();
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate type before tcpGameClient is
        /// touched, so the existing registration on both levels stays as it was.
        /// </summary>
        public void regServlet(uint servletType, IServlet servlet)
        {
            lock (servlets)
            {

                servlets.Add(servletType, servlet);
                tcpGameClient.regServlet(servletType, buildLowServlet(servlet));
            }
        }

        /// <summary>
        /// Removing a type that is not present does not fail on the dictionary, and the lower
        /// unRegServlet is called either way.
        /// </summary>
        public void unRegServlet(uint servletType)
        {
            lock (servlets)
            {
                servlets.Remove(servletType);
                tcpGameClient.unRegServlet(servletType);
            }
        }


        public void regOnLogout(onLogout callback)
        {
            tcpGameClient.regOnLogout(callback);
        }

        /// <summary>
        /// Sends the logon with its factory index, cast to ushort, as the data type. The reply's
        /// sessionStatus is dropped, and only the rebuilt TBase and the caller's status reach
        /// callback.
        /// </summary>
        public void sendLogon(uint servletType, TBase logonMsg, onMessage callback, Object status)
        {
            onLogon onLogonCallback =
                delegate(byte sessionStatus, ushort dataType, byte[] logonReplyData)
                {
                    TBase logonReply = messageFactory.create(dataType, logonReplyData);
                    callback(logonReply, status);
                };

            tcpGameClient.sendLogon(servletType, (ushort)messageFactory.getIndex(logonMsg),
                 messageFactory.serialize(logonMsg), onLogonCallback);
        }

        /// <summary>
        /// When the reply bytes are null, callback receives null instead of a factory-built
        /// message, so callers must handle a null reply. timeoutSec goes straight to tcpGameClient.
        /// </summary>
        public void sendRequest(uint servletType, TBase request, onMessage callback, Object status, int timeoutSec)
        {
            onRequest onReqCallback =
                delegate(ushort dataType, byte[] reply)
                {
                    TBase ackRequest = null;
                    if (reply != null)
                    {
                        ackRequest = messageFactory.create(dataType, reply);
                    }
                    else
                    {
                        ackRequest = null;
                    }

                    callback(ackRequest, status);
                };


            tcpGameClient.sendRequest(servletType, (ushort)messageFactory.getIndex(request),
                messageFactory.serialize(request), onReqCallback, timeoutSec);
        }

        /// <summary>
        /// Same conversion as the overload above, but it passes no per-call timeout and leaves the
        /// timeout to tcpGameClient.
        /// </summary>
        public void sendRequest(uint servletType, TBase request, onMessage callback, Object status)
        {
            onRequest onReqCallback =
                delegate(ushort dataType, byte[] reply)
                {
                    TBase ackRequest = null;
                    if (reply != null)
                    {
                        ackRequest = messageFactory.create(dataType, reply);
                    }
                    else
                    {
                        ackRequest = null;
                    }

                    callback(ackRequest, status);
                };


            tcpGameClient.sendRequest(servletType, (ushort)messageFactory.getIndex(request),
                messageFactory.serialize(request), onReqCallback);
        }

        public void sendInfo(uint servletType, TBase info)
        {
            tcpGameClient.sendInfo(servletType, (ushort)messageFactory.getIndex(info), messageFactory.serialize(info));
        }

        /// <summary>
        /// These shorthand overloads send to servlet type 0.
        /// </summary>
        public void sendRequest(TBase request, onMessage callback, Object status)
        {
            sendRequest(0, request, callback, status);
        }

        public void sendInfo(TBase info)
        {
            sendInfo(0, info);
        }

        public bool hasConnected()
        {
            return tcpGameClient.hasConnected();
        }

        /// <summary>
        /// Game and user IDs live on tcpGameClient, so these accessors read and write that object
        /// directly.
        /// </summary>
        public void setGameID(uint gameID)
        {
            tcpGameClient.gameID = gameID;
        }

        public uint getGameID()
        {
            return tcpGameClient.gameID;
        }

        public void setUserID(uint userID)
        {
            tcpGameClient.userID = userID;
        }

        public uint getUserID()
        {
            return tcpGameClient.userID;
        }

        /// <summary>
        /// ConnectorLogger is static, so this sink applies to every Client in the process.
        /// </summary>
        public void regLogCallback(onLogger logcallback)
        {
            ConnectorLogger.regLoggerCallback(logcallback);
        }

        /// <summary>
        /// Does the reverse of ProxyServlet: it presents a byte-level servlet as a TBase servlet.
        /// onRequest serializes the request, lets lowServlet fill a fresh Response, then rebuilds a
        /// TBase from that Response's DataType and Data.
        /// </summary>
        public class CServlet : IServlet
        {
            BrariRio.IServlet lowServlet;
            IGameMessageFactory fact;

            public CServlet(BrariRio.IServlet lowServlet, IGameMessageFactory fact)
            {
                this.lowServlet = lowServlet;
                this.fact = fact;
            }

            public int getID()
            {
                return lowServlet.getID();
            }

            public TBase onRequest(TBase request)
            {
                Response response = new Response();
                lowServlet.onRequest((ushort)fact.getIndex(request), fact.serialize(request), response);
                return fact.create(response.DataType, response.Data);
            }

            public void onInfo(TBase info)
            {
                lowServlet.onInfo((ushort)fact.getIndex(info), fact.serialize(info));
            }
        }

    }
}
