/*
 * Base for Request, Response and Info. After the header, the body is a 4-byte uuid, a 2-byte
 * DataType and the raw Data payload, with integers big-endian. Each new instance takes a fresh
 * uuid from Utils.getLongUUID. Response(Request) then overwrites it to match the request.
 */
using BrariRio.Message;
using System;
using System.IO;
using System.Net;

namespace BrariRio
{
    public abstract class CommonData : AbstractMessage
    {
        public uint uuid;
        public ushort DataType;

		public CommonData(uint userID, uint gameID, uint servletID) : base(userID, gameID, servletID)
        {
            uuid = Utils.getLongUUID();
        }

		public CommonData()
        {
            uuid = Utils.getLongUUID();
        }

        public byte[] Data { get; set; }

        public override byte[] encode()
        {
            byte[] buffer = null;
            // 6 covers the uuid plus DataType, and 20 is Header's fixed size. Example: no option
            // data and a 10-byte Data give totalLen 20 + 6 + 10 = 36.
            int dataLen = 6, extraLen = 20;

            if (header.optionData != null)
            {
                extraLen += header.optionData.Length;
            }

            if (Data != null)
            {
                dataLen += Data.Length;
            }

            header.totalLen = (uint)(extraLen + dataLen);

            MemoryStream ms = new MemoryStream((int)header.totalLen);
            // header.encode() runs before headerLen is read as the next argument, so headerLen is
            // the value just computed from optionData.
            ms.Write(header.encode(), 0, header.headerLen);

            BinaryWriter bw = new BinaryWriter(ms);
            // The uint goes through an int cast, so its bit pattern is written unchanged in
            // network order. decode applies the same casts in reverse.
            bw.Write((IPAddress.HostToNetworkOrder((int)uuid)));
            bw.Write(IPAddress.HostToNetworkOrder((short)DataType));
            bw.Write(Data);

            ms.Seek(0, SeekOrigin.Begin);
            buffer = ms.ToArray();

            return buffer;
        }

        public override void decode(byte[] data, int index, int count)
        {
            header.decode(data, index, count);
            // The body stream starts right after the header. With totalLen 36 and headerLen 20,
            // the payload length below comes to 10.
            MemoryStream ms = new MemoryStream(data, index + header.headerLen, count - header.headerLen);
            BinaryReader br = new BinaryReader(ms);
            uuid = (uint)IPAddress.NetworkToHostOrder((int)br.ReadUInt32());
            DataType = (ushort)IPAddress.NetworkToHostOrder((short)br.ReadUInt16());

            // Subtracts the 4-byte uuid and the 2-byte type; Math.Min
            // keeps the read inside the buffer.
            long length = (long)header.totalLen - header.headerLen - 6;
            if (length < 0)
            {
                throw new InvalidDataException("Invalid total length: " + header.totalLen);
            }
            long remaining = ms.Length - ms.Position;
            Data = br.ReadBytes((int)Math.Min(length, remaining));
        }

        public override string dump()
        {
            string hexData = getHeader().dump() + " {uuid:" + uuid + ", dataType:" + DataType +"}";
            return hexData;
        }
    }
}
