/*
 * Wraps a TcpClient with asynchronous connect and read, plus a queued send path. A caller sets the
 * read handler, then connects in one of two ways: it passes addresses to a constructor and calls
 * Connect, or it hands GetHostAddressesCallback to a DNS lookup, which fills the addresses and
 * then connects. ConnectCallback starts a background thread that drains the queue with BeginWrite,
 * and it starts a read loop that passes each received chunk to the handler. Read, write and send
 * failures all mark the client disconnected, fire the registered disconnect callback and clear the
 * queue; handleClose also enqueues a null to stop the sender thread and notifies the game
 * connector.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace BrariRio
{
    internal class AsyncTcpClient
    {
        private System.Net.IPAddress[] addresses;
        private int port;
        private WaitHandle ConnectionEvent;

        private System.Net.Sockets.TcpClient tcpClient;
        
        
        private int failedConnectionCount;
        private bool connected = false;
        processBuffer handler;
        
        /// <summary>
        /// Carries the user callback and its argument as the async state of BeginConnect, so
        /// ConnectCallback can invoke them after either success or failure.
        /// </summary>
        public class CP{
            public Action<Object> callback;
            public Object param;

            public CP(Action<Object> callback,Object param){
                this.callback = callback;
                this.param = param;
            }
        }
        /// <summary>
        /// Read by GetHostAddressesCallback, so they must be set before the DNS lookup completes.
        /// </summary>
        public Action<Object> callback;
        public Object parm;

        public AsyncTcpClient(System.Net.IPAddress address, int port)
            : this(new System.Net.IPAddress[] { address }, port)
        {
        }

        public AsyncTcpClient(System.Net.IPAddress[] addresses, int port)
            : this(port)
        {
            this.addresses = addresses;
        }

        /// <summary>
        /// The host string is not stored, and addresses stay unset until GetHostAddressesCallback
        /// fills them, so Connect fails if it is called first; only this constructor creates
        /// ConnectionEvent.
        /// </summary>
        public AsyncTcpClient(string hostNameOrAddress, int port) : this(port)
        {
            ConnectionEvent = new AutoResetEvent(false);
        }

        IGameConnector gameConnector = null;
        public void setMonitor(IGameConnector connector)
        {
            gameConnector = connector;
        }
        
        /// <summary>
        /// A null item makes SendWorker return.
        /// </summary>
        private BrariRio.ClientAPI.SizeQueue<byte[]> queue = new ClientAPI.SizeQueue<byte[]>(100);

        private AsyncTcpClient(int port)
        {
            if (port < 0)
            {
                throw new ArgumentException();
            }

            this.port = port;
            this.Encoding = System.Text.Encoding.Default;
        }
        
        public Encoding Encoding
        {
            get;
            set;
        }

        public void setDataHandle(processBuffer handle)
        {
            handler = handle;
        }
        
        
        Thread senderThread;

        /// <summary>
        /// Runs on the background thread started by each successful connect. Each buffer is started
        /// with BeginWrite without waiting, and WriteCallback completes it.
        /// </summary>
        private void SendWorker()
        {
            while (true)
            {
                byte[] data = queue.Dequeue();
                if (data != null)
                {
                    try{
                        Stream stream = tcpClient.GetStream();
                        stream.BeginWrite(data, 0, data.Length, WriteCallback, null);
                    }
                    catch {
                        connected = false;
                        if(discCallback != null){
                            discCallback();
                        }
                        queue.clear();
                    }
                }
                else{
                    return;
                }
            }
        }
        /// <summary>
        /// Replaces any previous client and resets the failure count. With several addresses, one
        /// is picked at random: for example, three addresses give rand.Next(3), an index from 0 to
        /// 2.
        /// </summary>
        public void Connect(Action<Object> callback,Object param)
        {

            if (tcpClient != null)
            {
                tcpClient.Close();
            }
            tcpClient = new System.Net.Sockets.TcpClient();

            Interlocked.Exchange(ref failedConnectionCount, 0);
            int length = addresses.Length;
            if (length == 1)
            {
                tcpClient.BeginConnect(addresses, port, ConnectCallback, new CP(callback,param));
            }
            else
            {
                System.Random rand = new System.Random();
                System.Net.IPAddress addr = addresses[rand.Next(length)];
                tcpClient.BeginConnect(addr, port, ConnectCallback, new CP(callback,param));
            }
        }

        public void Disconnect()
        {
            tcpClient.Close();
        }

        public void Write(string data)
        {
            byte[] bytes = this.Encoding.GetBytes(data);
            this.Write(bytes);
        }

        public void Write(byte[] bytes)
        {
            queue.Enqueue(bytes);
        }

        private void WriteCallback(IAsyncResult result)
        {
            if (!tcpClient.Connected)
            {
                return; 
            }
            try
            {
                Stream stream = tcpClient.GetStream();
                stream.EndWrite(result);
            }catch(Exception ex){
                handleClose(ex);
            }
        }

        /// <summary>
        /// The user callback runs on success and on failure alike, so the caller must check
        /// hasConnect to tell the two apart.
        /// </summary>
        private void ConnectCallback(IAsyncResult result)
        {
            try
            {
                ClientAPI.ConnectorLogger.log(this.GetType().Name , "In connect callback.");
                // Drops anything queued before the connection existed.
                queue.clear();
                tcpClient.EndConnect(result);
                connected = true;
                senderThread = new Thread(SendWorker);
                senderThread.IsBackground = true;
                
                senderThread.Start();
                CP cp = result.AsyncState as CP;
                cp.callback.Invoke(cp.param);
                ClientAPI.ConnectorLogger.log(this.GetType().Name ,"connect callback end!");
                System.Net.Sockets.NetworkStream stream = this.tcpClient.GetStream();
                byte[] buffer = new byte[this.tcpClient.ReceiveBufferSize];
                // The buffer travels as the async state, so ReadCallback can reuse it.
                stream.BeginRead(buffer, 0, buffer.Length, ReadCallback, buffer);
            }
            catch (Exception ex)
            {
                ClientAPI.ConnectorLogger.log(this.GetType().Name ,"connected callback exception:" + ex);
                if (ConnectionEvent != null)
                {
                    (ConnectionEvent as EventWaitHandle).Set();
                }
                CP cp = result.AsyncState as CP;
                cp.callback.Invoke(cp.param);
                Interlocked.Increment(ref failedConnectionCount);
                if (failedConnectionCount >= addresses.Length) return;
            }
        }

        private void ReadCallback(IAsyncResult result)
        {
            try
            {
                
                Console.WriteLine("in ReadCallback");
                try{
                    int length;
                    Stream stream = tcpClient.GetStream();
                    length = stream.EndRead(result);
                    Console.WriteLine("ReadCallback read:" + length); 
                    if(length == 0){
                        handleClose(new System.IO.IOException("EOF"));
                        return;
                    }
                    
                    byte[] buffer = result.AsyncState as byte[];
                
                    // The same buffer goes straight back to BeginRead, so the handler must consume
                    // or copy bytes 0 to length before it returns.
                    handler(buffer,0,length);
                    stream.BeginRead(buffer, 0, buffer.Length, ReadCallback, buffer);
                }catch(Exception ex){
                    handleClose(ex);
                    return;
                }
                
            }finally{
                // Signalled after every read attempt, whatever its outcome.
                if (ConnectionEvent != null)
                {
                    (ConnectionEvent as EventWaitHandle).Set();
                }
            }
        }

        /// <summary>
        /// A lookup failure or an exception from Connect calls the stored callback without a
        /// connection.
        /// </summary>
        public void GetHostAddressesCallback(IAsyncResult result)
        {
            try
            {
                addresses = System.Net.Dns.EndGetHostAddresses(result);
            }
            catch (Exception)
            {
                callback(parm);
                return;
            }
            try
            {
                Connect(callback,parm);
            }
            catch (Exception)
            {
                callback(parm);
            }
        }
        public  bool hasConnect(){
            return connected;
        }
        BrariRio.ClientAPI.onDisconnect discCallback;
        public void regDisconnect(BrariRio.ClientAPI.onDisconnect discCallback){
            this.discCallback = discCallback;
            Console.WriteLine("discCallback has been registed to AsyncTcpClient");
        }
        public BrariRio.ClientAPI.onDisconnect getDiscCallback(){
            return discCallback;
        }
        /// <summary>
        /// The lock and the connected check make concurrent handleClose calls notify listeners only
        /// once. Enqueuing null after clearing makes the sender thread exit.
        /// </summary>
        private void handleClose(Exception e)
        {
            lock(this){
                Console.WriteLine("exception:" + e);
                if (connected)
                {
                    Console.WriteLine("call callback");
                    connected = false;
                    
                    if(discCallback != null){
                        discCallback();
                    }
                    queue.clear();
                    queue.Enqueue(null);
                    
                    
                    if (gameConnector != null)
                    {
                        gameConnector.onClose();
                    }
                }
            }
        }
    }
    
}
