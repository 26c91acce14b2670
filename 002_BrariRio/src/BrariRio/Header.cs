/*
 * Encodes and decodes a fixed 20-byte message header, then any option bytes, in network byte
 * order. The fields are totalLen (4 bytes), msgType (2), headerLen (2), then userId, gameID and
 * servletID (4 each). Message classes call encode before writing their body and decode before
 * reading it. headerLen cannot be set from outside: encode derives it from optionData and decode
 * reads it from the wire.
 */
using System.Net;
using System.IO;

namespace BrariRio
{
    public class Header : IMessage
    {
        public Header()
        {
            userId = 0;
            gameID = 0;
            servletID = 0;
        }

        public Header(uint userID, uint gameID, uint servletID)
        {
            userId = userID;
            this.gameID = gameID;
            this.servletID = servletID;
        }

        public uint totalLen { get; set; }
        public ushort msgType { get; set; }

        /// <summary>
        /// Holds a meaningful value only after encode or decode; it equals 20 plus the option data
        /// length.
        /// </summary>
        public ushort headerLen { get; private set; }

        // Private user field
        public uint userId { get; set; }

        // Multi-game different servlet ID 
        public uint gameID { get; set; }

        /// <summary>
        /// Servlet port
        /// </summary>
        public uint servletID { get; set; }

        public byte[] optionData { get; set; }

        /// <summary>
        /// Example: 4 option bytes give headerLen 24 and a 24-byte buffer. totalLen is written as
        /// it currently stands, so message classes assign it before calling this.
        /// </summary>
        public byte[] encode()
        {
            byte[] buffer = null;

            if (optionData == null)
            {
                headerLen = 20;
            }
            else
            {
                headerLen = (ushort)(20 + optionData.Length);
            }

            MemoryStream ms = new MemoryStream(headerLen);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(IPAddress.HostToNetworkOrder((int)totalLen));
            bw.Write(IPAddress.HostToNetworkOrder((short)msgType));
            bw.Write(IPAddress.HostToNetworkOrder((short)headerLen));

            bw.Write(IPAddress.HostToNetworkOrder((int)userId));
            bw.Write(IPAddress.HostToNetworkOrder((int)gameID));
            bw.Write(IPAddress.HostToNetworkOrder((int)servletID));

            if (optionData != null)
            {
                bw.Write(optionData);
            }

            ms.Seek(0, SeekOrigin.Begin);

            buffer = ms.ToArray();
            return buffer;
        }

        public void decode(byte[] data, int index, int count)
        {
            // count covers the whole message, and the header is read from its start.
            MemoryStream ms = new MemoryStream(data, index, count);

            BinaryReader br = new BinaryReader(ms);

            totalLen = (uint)IPAddress.NetworkToHostOrder((int)br.ReadUInt32());
            msgType = (ushort)IPAddress.NetworkToHostOrder((short)br.ReadUInt16());
            headerLen = (ushort)IPAddress.NetworkToHostOrder((short)br.ReadUInt16());

            userId = (uint)IPAddress.NetworkToHostOrder((int)br.ReadUInt32());
            gameID = (uint)IPAddress.NetworkToHostOrder((int)br.ReadUInt32());
            servletID = (uint)IPAddress.NetworkToHostOrder((int)br.ReadUInt32());

            // The fixed fields are read before this check, so input shorter than 20 bytes fails
            // earlier with EndOfStreamException from BinaryReader.
            if (headerLen < 20 || headerLen > count)
            {
                throw new InvalidDataException("Invalid header length: " + headerLen);
            }

            // Bytes between 20 and headerLen are option data. Exactly 20 leaves optionData null,
            // so a later encode produces headerLen 20 again.
            if (headerLen - 20 > 0)
            {
                optionData = new byte[headerLen - 20];
                optionData = br.ReadBytes(headerLen - 20);
            }
            else
            {
                optionData = null;
            }
        }

        /// <summary>
        /// Returns itself so Header can satisfy IMessage on its own.
        /// </summary>
        public Header getHeader()
        {
            return this;
        }

        public string dump()
        {
            string str = "[totalLen:" + totalLen + " msgType:" + msgType + " headerLen:" + headerLen +
                         " userId:" + userId + " gameID:" + gameID + " servletID:" + servletID + "]";

            return str;
        }
    }
}
