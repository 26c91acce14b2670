/*
 * Sends byte arrays over a TcpClient from a dedicated thread, in the order they were queued. A
 * null message stops the thread, and Dispose uses one to shut down.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace BrariRio.Transport
{
    
    /// <summary>
    ///   发送队列类
    /// </summary>
    class SendingQueue : IDisposable
    {
        private Thread _senderThread;
        private TcpClient _tcpClient;
        private EventWaitHandle _trigger = new AutoResetEvent(false);
        readonly object _locker = new object();
        private Queue<byte[]> _queue = new Queue<byte[]>();

        public SendingQueue(TcpClient tcpClient)
        {
            _tcpClient = tcpClient;
            _senderThread = new Thread(SenderWorker);
            _senderThread.Start();
        }

        public void SendMessage(byte[] msg)
        {
            lock (_locker)
                _queue.Enqueue(msg);
            _trigger.Set();
        }

        private void SenderWorker()
        {
            while (true)
            {
                byte[] msg = null;
                lock (_locker)
                {
                    // One message is taken and written per pass while the lock is held, so
                    // SendMessage waits while a write is in progress.
                    if (_queue.Count > 0)
                    {
                        msg = _queue.Dequeue();
                        if (msg == null) 
                            break;

                        // If the client is not connected or the stream cannot write, the message
                        // is dropped.
                        if (_tcpClient.Connected)
                        {
                            var networkStream = _tcpClient.GetStream();
                            if (networkStream.CanWrite)
                                networkStream.Write(msg, 0, msg.Length);
                        }
                        continue;
                    }
                }
                // The event is auto-reset and stays signalled if Set ran after the queue check, so
                // a message queued in that gap is not missed.
                _trigger.WaitOne();
            }
        }

        public void Dispose()
        {
            SendMessage(null);
            _senderThread.Join();
            _trigger.Close();
        }
    }
}
