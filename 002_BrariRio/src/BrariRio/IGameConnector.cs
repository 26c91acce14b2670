/*
 * Byte-level connector contract. Payloads are raw byte arrays tagged with a uint servletType and a
 * ushort dataType, and replies arrive through the onLogon and onRequest delegates rather than as
 * Thrift objects. Connecting, the disconnect callback and servlet registration take the same
 * shapes as IClient.
 */
namespace BrariRio
{

    using BrariRio.ClientAPI;
    using BrariRio.Message;
    using System;

    public interface IGameConnector
    {
        void connect(Action<object> conCallback, object param);
        void connect(string host, int port, Action<object> conCallback, object param);
        void disconnect();
        void regDisconnect(onDisconnect discCallback);
        onDisconnect getDiscCallback();
        void regServlet(uint servletType, IServlet servlet);
        void unRegServlet(uint servletType);
        void regOnLogout(onLogout callback);
        void sendLogon(uint servletType, ushort dataType, byte[] logonData, onLogon logonCallback);
        void sendRequest(uint servletType, ushort dataType, byte[] requestData, onRequest callBack);
        void sendRequest(uint servletType, ushort dataType, byte[] requestData, onRequest callBack, int timeoutSec);
        void sendInfo(uint servletType, ushort dataType, byte[] infoData);
        bool hasConnected();
        /// <summary>
        /// onClose is a separate member from disconnect; IResponsor.setMonitor takes an
        /// IGameConnector, so a transport can hold a reference to its connector.
        /// </summary>
        void onClose();
    }
}
