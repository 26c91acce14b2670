/*
 * Implements IResponsor over a single AsyncTcpClient, which the host-based connect creates on
 * first use. That connect stores the caller's callback on the client and starts an asynchronous
 * DNS lookup, and the lookup's completion makes the actual connection. The receive handler and
 * game connector are copied into the client only when it is created, so bindRcvHandler and
 * setMonitor must be called before the first connect.
 */
using System;

namespace BrariRio
{
    internal class TCPResponsor : IResponsor
    {
        private AsyncTcpClient tcp;
        processBuffer handler;
        
        IGameConnector gameConnector = null;
        public void setMonitor(IGameConnector connector)
        {
            gameConnector = connector;
        }
        
        public void bindRcvHandler(processBuffer handler)
        {
            this.handler = handler;
        }
        public TCPResponsor()
        {
        }

        public void connect(Action<object> callback, object param)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void connect(string host, int port, Action<object> callback, object param)
        {
            // Later calls reuse the existing client and replace only its callback and argument
            // before starting a new lookup. The lock keeps two callers from creating two clients.
            lock(this){
                if (tcp != null)
                {
                }
                else
                {

                    tcp = new AsyncTcpClient(host, port);
                    tcp.setDataHandle(handler);
                    if(gameConnector != null){
                        tcp.setMonitor(gameConnector);    
                    }
                    
                    
                }
                tcp.callback = callback;
                tcp.parm=param;
                
                if(discCallback != null){
                    tcp.regDisconnect(discCallback);
                }else{
                    ClientAPI.ConnectorLogger.log("info" , "Disccallback failed to regist into tcp.");
                }

                System.Net.Dns.BeginGetHostAddresses(host , tcp.GetHostAddressesCallback , null);
            }
            
        }

        /// <summary>
        /// Does nothing before the first connect.
        /// </summary>
        public void disconnect()
        {
            if (tcp != null)
            {
                tcp.Disconnect();
            }
        }
        
        public void send(byte[] data)
        {
            if (tcp != null)
            {
                tcp.Write(data);
            }
        }
        
        public bool hasConnected(){
            if(tcp == null){
                return false;
            }else{
                return tcp.hasConnect();
            }
            
        }
        BrariRio.ClientAPI.onDisconnect discCallback;
        /// <summary>
        /// The callback is stored here and also forwarded by connect, so it reaches the client
        /// whichever of the two runs first.
        /// </summary>
        public void regDisconnect(BrariRio.ClientAPI.onDisconnect discCallback){
            this.discCallback = discCallback;
            ClientAPI.ConnectorLogger.log("info" , "discCallback has been registed to TCPResponsor");
            if(tcp != null){
                tcp.regDisconnect(discCallback);
            }else{
                ClientAPI.ConnectorLogger.log("info" , "tcp is not ready for TCPResponsor, failed to register disccallback!");
            }
        }
        public BrariRio.ClientAPI.onDisconnect getDiscCallback(){
            return discCallback;
        }
    }
}
