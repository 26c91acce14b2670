/*
 * Wire message kinds, plus the transport contract beneath IGameConnector: it connects, sends raw
 * bytes, and passes received bytes to a bound processBuffer handler as buffer, offset and count.
 */
using BrariRio.ClientAPI;
using System;

namespace BrariRio
{
    /// <summary>
    /// Backed by ushort, so each value fits in two bytes; LOGON, LOGOUT and REQUEST each have their
    /// reply at the next value up, e.g. REQUEST 6 and RESPONSE 7.
    /// </summary>
    public enum MessageType : ushort
    {
        HEART_BEAT = 0,
        TEST_REQUEST = 1,
        LOGON = 2,
        LOGON_REPLY = 3,
        LOGOUT = 4,
        LOGOUT_REPLY = 5,
        REQUEST = 6,
        RESPONSE = 7,
        INFO = 8,
    }

    public interface IResponsor
    {
        void connect(string host, int port, Action<object> callback, object param);

        void connect(Action<object> callback, object param);

        void disconnect();

        void send(byte[] data);

        bool hasConnected();

        void bindRcvHandler(processBuffer handler);

        void regDisconnect(onDisconnect discCallback);

        onDisconnect getDiscCallback();

        void setMonitor(IGameConnector connector);
    }
}
