/*
 * Client contract over Thrift objects. Callers connect with a callback and a status object,
 * register servlets under a numeric servletType, and then send logon data, requests that expect an
 * onMessage reply, or one-way info messages. Two send overloads omit servletType, and one request
 * overload adds a timeout in seconds. Game and user IDs are plain get/set pairs.
 */
namespace BrariRio.ClientAPI
{

    using System;
    using global::Thrift.Protocol;

    public interface IClient
    {
        void connect(Action<object> callback, object status);
        void connect(string host, int port, Action<object> callback, object status);
        void disconnect();
        void stop();
        void pauseAutoConnect();
        void resumeAutoConnect();
        void regDisconnect(onDisconnect discCallback);
        onDisconnect getDiscCallback();
        /// <summary>
        /// Servlets are keyed by servletType, and unRegServlet removes one by that same key.
        /// </summary>
        void regServlet(uint servletType, IServlet servlet);
        void unRegServlet(uint servletType);
        void regOnLogout(onLogout callback);
        void sendLogon(uint servletType, TBase logonData, onMessage callback, object status);
        void sendRequest(uint servletType, TBase request, onMessage callback, object status);
        void sendRequest(uint servletType, TBase request, onMessage callback, object status, int timeoutSec);
        void sendInfo(uint servletType, TBase info);
        void sendRequest(TBase request, onMessage callback, object status);
        void sendInfo(TBase info);
        bool hasConnected();
        void setGameID(uint gameID);
        uint getGameID();
        void setUserID(uint userID);
        uint getUserID();
        void setAutoConnectCallback(Action<object> callback, object status);
        void regLogCallback(onLogger logcallback);
    }
}
