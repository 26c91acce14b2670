/*
 * Connects the game to its server over TCPResponsor and turns the raw byte stream into messages.
 * onData appends each received chunk to a buffer and cuts out whole frames by their 4-byte
 * big-endian length. It then dispatches them outside the buffer lock: responses go to the callback
 * stored under their uuid, server requests and infos go to the registered servlet, and logon and
 * logout frames go to their callbacks. sendRequest stores its callback with a deadline before
 * sending. A timer checks the deadlines every 500 ms and runs unanswered callbacks on a
 * thread-pool thread with (0, null). userID and gameID are copied into every outgoing message, so
 * set them before sending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using BrariRio.ClientAPI;
using BrariRio.Message;

namespace BrariRio.API
{
    /// <summary>
    /// Byte-level connector over TCPResponsor: joins received chunks into frames, pairs each
    /// Response with its Request by uuid (a request unanswered in time gets a null reply), and
    /// hands requests and infos from the server to the servlet registered for their servlet id.
    /// </summary>
    public class TcpGameClient : IGameConnector
    {
        /// <summary>
        /// Read when each Logon, Request or Info is built, so a change only affects messages sent
        /// afterwards.
        /// </summary>
        public uint gameID;
        public uint userID;

        /// <summary>
        /// The timeout the shorter sendRequest overload passes on.
        /// </summary>
        private int requestTimeoutSec;
        /// <summary>
        /// Kept by connect(host, port) so that connect(callback, param) can connect again; null
        /// until then.
        /// </summary>
        private string host;
        private int port;

        private IResponsor responsor = new TCPResponsor();
        /// <summary>
        /// Turns a frame's msgType into an empty message for decoding; a type it returns null for
        /// is skipped.
        /// </summary>
        private IMessageFactory frameFactory = new TMessageFactory();
        /// <summary>
        /// Keyed by the servletID in a frame's header; locked because registration and dispatch can
        /// run on different threads.
        /// </summary>
        private Dictionary<uint, IServlet> servlets = new Dictionary<uint, IServlet>();

        /// <summary>
        /// Whichever comes first, the response or the timeout, removes the uuid's entry and runs
        /// its callback; the other then finds nothing, so the callback runs at most once.
        /// </summary>
        private Dictionary<uint, onRequest> callbacks = new Dictionary<uint, onRequest>();
        /// <summary>
        /// Deadlines in UTC ticks. A stamp stays after its response arrives and is only removed
        /// once its deadline has passed.
        /// </summary>
        private List<CallbackStamp> stamps = new List<CallbackStamp>();
        /// <summary>
        /// Created by the first sendRequest and fired every 500 ms, so a timeout is noticed up to
        /// half a second late.
        /// </summary>
        private System.Threading.Timer timeoutTimer;

        /// <summary>
        /// One-shot: cleared when a logon reply arrives.
        /// </summary>
        private onLogon logonCallback;
        /// <summary>
        /// Kept for good and called both for a logout the server asks for and for a logout reply.
        /// </summary>
        private onLogout logoutCallback;

        // Received bytes that do not make a whole frame yet.
        private readonly object recvLock = new object();
        /// <summary>
        /// Unframed bytes sit at the front, receivedLen of them; the array only grows.
        /// </summary>
        private byte[] received = new byte[4096];
        private int receivedLen;

        /// <summary>
        /// The receive handler is bound once here, and every later connect reuses the same
        /// responsor.
        /// </summary>
        public TcpGameClient(int requestTimeoutSec)
        {
            this.requestTimeoutSec = requestTimeoutSec;
            responsor.bindRcvHandler(onData);
            responsor.setMonitor(this);
        }

        /// <summary>
        /// Connects again to the last host and port; before any of them is known the callback
        /// runs at once and hasConnected stays false.
        /// </summary>
        public void connect(Action<object> conCallback, object param)
        {
            if (host == null)
            {
                conCallback(param);
                return;
            }
            connect(host, port, conCallback, param);
        }

        public void connect(string host, int port, Action<object> conCallback, object param)
        {
            this.host = host;
            this.port = port;
            // Drops any partial frame left from the previous link before the new one starts.
            onClose();
            responsor.connect(host, port, conCallback, param);
        }

        public void disconnect()
        {
            responsor.disconnect();
        }

        public void regDisconnect(onDisconnect discCallback)
        {
            responsor.regDisconnect(discCallback);
        }

        public onDisconnect getDiscCallback()
        {
            return responsor.getDiscCallback();
        }

        public void regServlet(uint servletType, IServlet servlet)
        {
            lock (servlets)
            {
                // A second servlet for the same type replaces the first.
                servlets[servletType] = servlet;
            }
        }

        public void unRegServlet(uint servletType)
        {
            lock (servlets)
            {
                servlets.Remove(servletType);
            }
        }

        public void regOnLogout(onLogout callback)
        {
            logoutCallback = callback;
        }

        public void sendLogon(uint servletType, ushort dataType, byte[] logonData, onLogon logonCallback)
        {
            // Only the latest callback is kept: calling again before the reply replaces the
            // earlier callback, which then never runs.
            this.logonCallback = logonCallback;
            Logon logon = new Logon(userID, gameID, servletType);
            logon.DataType = dataType;
            logon.logonInfo = logonData;
            responsor.send(logon.encode());
        }

        public void sendRequest(uint servletType, ushort dataType, byte[] requestData, onRequest callBack)
        {
            sendRequest(servletType, dataType, requestData, callBack, requestTimeoutSec);
        }

        public void sendRequest(uint servletType, ushort dataType, byte[] requestData, onRequest callBack, int timeoutSec)
        {
            Request request = new Request(userID, gameID, servletType);
            request.DataType = dataType;
            request.Data = requestData;
            // The callback is stored before the request is sent, so a quick response on the
            // receive thread can find it.
            lock (callbacks)
            {
                callbacks[request.uuid] = callBack;
                // For example, timeoutSec 5 gives now plus 50,000,000 ticks, since a tick is 100
                // ns.
                stamps.Add(new CallbackStamp(request.uuid, DateTime.UtcNow.AddSeconds(timeoutSec).Ticks));
                if (timeoutTimer == null)
                {
                    timeoutTimer = new System.Threading.Timer(checkTimeout, null, 500, 500);
                }
            }
            responsor.send(request.encode());
        }

        public void sendInfo(uint servletType, ushort dataType, byte[] infoData)
        {
            // No reply is expected, so nothing is stored for an Info.
            Info info = new Info(userID, gameID, servletType);
            info.DataType = dataType;
            info.Data = infoData;
            responsor.send(info.encode());
        }

        public bool hasConnected()
        {
            return responsor.hasConnected();
        }

        /// <summary>
        /// A part frame left from a closed connection must not be joined to the next one's bytes.
        /// </summary>
        public void onClose()
        {
            lock (recvLock)
            {
                receivedLen = 0;
            }
        }

        private void onData(byte[] buf, int offset, int count)
        {
            List<IMessage> frames = new List<IMessage>();
            lock (recvLock)
            {
                // For example, a 4096-byte buffer holding 4000 bytes that receives 200 more grows
                // to Max(8192, 4200) = 8192.
                if (receivedLen + count > received.Length)
                {
                    Array.Resize(ref received, Math.Max(received.Length * 2, receivedLen + count));
                }
                Buffer.BlockCopy(buf, offset, received, receivedLen, count);
                receivedLen += count;

                int start = 0;
                // The 4-byte length must be there before anything can be read.
                while (receivedLen - start >= 4)
                {
                    // The length is big-endian and covers the whole frame from start, header
                    // included.
                    int totalLen = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(received, start));
                    if (totalLen < 20)
                    {
                        // Nothing after a broken length can be framed; AsyncTcpClient closes the link.
                        throw new InvalidDataException("Invalid total length: " + totalLen);
                    }
                    // Only part of the frame has arrived; it waits in the buffer for the next
                    // chunk.
                    if (receivedLen - start < totalLen)
                    {
                        break;
                    }
                    // The message type is a 16-bit big-endian value right after the length.
                    short msgType = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(received, start + 4));
                    IMessage msg = frameFactory.createMessage(msgType);
                    if (msg != null)
                    {
                        msg.decode(received, start, totalLen);
                        frames.Add(msg);
                    }
                    // Advances even past a skipped unknown type, so the following frame still
                    // starts in the right place.
                    start += totalLen;
                }
                // Moves the unread tail to the front. For example, 50 bytes holding two 20-byte
                // frames leave start at 40, so 10 bytes move to index 0.
                Buffer.BlockCopy(received, start, received, 0, receivedLen - start);
                receivedLen -= start;
            }

            // Frames are dispatched after recvLock is released, so a slow callback does not block
            // further onData or onClose calls.
            foreach (IMessage msg in frames)
            {
                // A failing callback must not close the connection the way a read error does.
                try
                {
                    dispatch(msg);
                }
                catch (Exception ex)
                {
                    ConnectorLogger.log(GetType().Name, "dispatch failed: " + ex);
                }
            }
        }

        private void dispatch(IMessage msg)
        {
            switch ((MESSAGE_TYPES)msg.getHeader().msgType)
            {
                case MESSAGE_TYPES.MSG_RESPONSE:
                    // A response that arrives after its timeout finds no entry and is dropped.
                    Response response = (Response)msg;
                    onRequest callback = null;
                    lock (callbacks)
                    {
                        if (callbacks.TryGetValue(response.uuid, out callback))
                        {
                            callbacks.Remove(response.uuid);
                        }
                    }
                    if (callback != null)
                    {
                        callback(response.DataType, response.Data);
                    }
                    break;

                case MESSAGE_TYPES.MSG_REQUEST:
                    Request request = (Request)msg;
                    // When no servlet is registered for the id, the request gets no reply at all.
                    IServlet servlet = getServlet(request.getHeader().servletID);
                    if (servlet != null)
                    {
                        Response reply = new Response(request);
                        servlet.onRequest(request.DataType, request.Data, reply);
                        // The reply is sent after onRequest returns, with whatever the servlet put
                        // in it.
                        responsor.send(reply.encode());
                    }
                    break;

                case MESSAGE_TYPES.MSG_INFO:
                    Info info = (Info)msg;
                    servlet = getServlet(info.getHeader().servletID);
                    if (servlet != null)
                    {
                        servlet.onInfo(info.DataType, info.Data);
                    }
                    break;

                case MESSAGE_TYPES.MSG_LOGON_REP:
                    LogonReply logonReply = (LogonReply)msg;
                    onLogon onLogonCallback = logonCallback;
                    // Cleared before the call, so the callback runs once for each sendLogon.
                    logonCallback = null;
                    if (onLogonCallback != null)
                    {
                        onLogonCallback(logonReply.SessionStatus, logonReply.DataType, logonReply.LogonReplyData);
                    }
                    break;

                case MESSAGE_TYPES.MSG_LOGOUT_REQ:
                    Logout logout = (Logout)msg;
                    if (logoutCallback != null)
                    {
                        logoutCallback(logout.SessionStatus, logout.ReturnCode);
                    }
                    break;

                case MESSAGE_TYPES.MSG_LOGOUT_REP:
                    LogoutReply logoutReply = (LogoutReply)msg;
                    if (logoutCallback != null)
                    {
                        logoutCallback(logoutReply.SessionStatus, logoutReply.ReturnCode);
                    }
                    break;
            }
        }

        private IServlet getServlet(uint servletType)
        {
            IServlet servlet;
            lock (servlets)
            {
                servlets.TryGetValue(servletType, out servlet);
            }
            return servlet;
        }

        /// <summary>
        /// Runs on a timer thread. It gathers the expired callbacks under the lock and calls them
        /// after releasing it.
        /// </summary>
        private void checkTimeout(object state)
        {
            List<onRequest> expired = new List<onRequest>();
            long now = DateTime.UtcNow.Ticks;
            lock (callbacks)
            {
                foreach (CallbackStamp stamp in stamps)
                {
                    onRequest callback;
                    if (stamp.getStamp() <= now && callbacks.TryGetValue(stamp.getUuid(), out callback))
                    {
                        callbacks.Remove(stamp.getUuid());
                        expired.Add(callback);
                    }
                }
                // Also drops stamps whose requests were already answered.
                stamps.RemoveAll(stamp => stamp.getStamp() <= now);
            }

            foreach (onRequest callback in expired)
            {
                try
                {
                    // A timeout arrives as DataType 0 with null data, which is how callers can
                    // tell it from a reply.
                    callback(0, null);
                }
                catch (Exception ex)
                {
                    ConnectorLogger.log(GetType().Name, "timeout callback failed: " + ex);
                }
            }
        }
    }
}
