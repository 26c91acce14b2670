// Stands in for the game's TCP server: reads the client's frames with the game's own classes and answers each request.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BrariRio;
using BrariRio.Message;
using Thrift.Protocol;

namespace GameServer
{
    public static class GameService
    {
        static readonly com.lantevan.zenribex.MessageFactory factory = new com.lantevan.zenribex.MessageFactory();
        public static readonly Players players = new Players(Path.Combine(AppContext.BaseDirectory, "data", "players.txt"));

        public static void Start(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        // One thread per connection: a frame is its 4-byte big-endian totalLen and the rest of it.
        static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                byte[] head = new byte[4];
                try
                {
                    while (true)
                    {
                        stream.ReadExactly(head);
                        int totalLen = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head));
                        if (totalLen < 20)
                        {
                            return;
                        }
                        byte[] frame = new byte[totalLen];
                        head.CopyTo(frame, 0);
                        stream.ReadExactly(frame, 4, totalLen - 4);
                        byte[] reply = Answer(frame);
                        if (reply != null)
                        {
                            stream.Write(reply);
                        }
                    }
                }
                catch (IOException)
                {
                }
                catch (Exception ex)
                {
                    Console.WriteLine("GameServer: connection dropped: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The Response frame for a Request frame, or null: infos get no answer, and neither does a
        /// request whose message type the factory does not know.
        /// </summary>
        static byte[] Answer(byte[] frame)
        {
            MESSAGE_TYPES type = (MESSAGE_TYPES)(ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(frame, 4));
            if (type != MESSAGE_TYPES.MSG_REQUEST && type != MESSAGE_TYPES.MSG_INFO)
            {
                Console.WriteLine("GameServer: frame type " + type + " is not served");
                return null;
            }
            CommonData data = type == MESSAGE_TYPES.MSG_REQUEST ? new Request() : new Info();
            data.decode(frame, 0, frame.Length);
            TBase message = factory.create(data.DataType, data.Data);
            if (message == null || type == MESSAGE_TYPES.MSG_INFO)
            {
                return null;
            }
            TBase answer = players.Handle(message, (int)data.getHeader().userId);
            Response response = new Response((Request)data);
            response.DataType = (ushort)factory.getIndex(answer);
            response.Data = factory.serialize(answer);
            return response.encode();
        }
    }
}
