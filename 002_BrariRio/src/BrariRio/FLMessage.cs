/*
 * Wire formats for the session messages Logon, LogonReply, Logout and LogoutReply. Each encode
 * writes its own message type into the header and computes totalLen as the 20-byte fixed header
 * plus option data plus the body. It then writes the header and the body with integers in network
 * byte order. Each decode reads the header, then the body fields in the same order. Logon and
 * LogonReply end with a variable payload whose length is derived from totalLen, while the logout
 * pair has a fixed 5-byte body.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using BrariRio.Message;

namespace BrariRio
{
    #region Logon
    class Logon : AbstractMessage
    {
        #region Logon extended properties
        /// <summary>
        /// Default version text that both Logon constructors pass to setVersion.
        /// </summary>
        public static string version = "0.0.1-build.20130606";

        public byte versionNoLen;
        public ushort heartBeatInt { get; set; }
        public byte[] VersionNo { get; set; }
        public ushort DataType { get; set; }
        public byte[] logonInfo { get; set; }
        #endregion

        #region Logon constructed function
        public Logon(uint userID, uint gameID, uint servletID)
            : base(userID, gameID, servletID)
        {
            setVersion(version);
        }

        public Logon()
        {
            setVersion(version);
        }

        #endregion

        #region SocketMessage functions
        /// <summary>
        /// The count is kept in one byte, so a version must stay within 255 bytes.
        /// </summary>
        private void setVersion(string ver)
        {
            VersionNo = System.Text.Encoding.ASCII.GetBytes(ver);
            versionNoLen = (byte)(VersionNo.Length);
        }

        public override byte[] encode()
        {
            byte[] buffer = null;
            // The 5 fixed body bytes are 2 for heartbeat, 1 for version length and 2 for DataType.
            // Example: a 5-byte version and 8 bytes of logonInfo with no option data give totalLen
            // 20 + 5 + 5 + 8 = 38.
            int dataLen = 5, extraLen = 20;

            header.msgType = (ushort)MESSAGE_TYPES.MSG_LOGON_REQ;
            if (header.optionData != null)
            {
                extraLen += header.optionData.Length;
            }

            if (VersionNo != null)
            {
                dataLen += VersionNo.Length;
            }

            if (logonInfo != null)
            {
                dataLen += logonInfo.Length;
            }

            header.totalLen = (uint)(extraLen + dataLen);

            MemoryStream ms = new MemoryStream((int)header.totalLen);
            ms.Write(header.encode(), 0, header.headerLen);

            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write((IPAddress.HostToNetworkOrder((short)heartBeatInt)));

            // versionNoLen is refreshed from VersionNo here. When VersionNo is null, the stored
            // count is written as it is and no version bytes follow.
            if (VersionNo != null)
            {
                versionNoLen = (byte)VersionNo.Length;
                bw.Write(versionNoLen); 
                bw.Write(VersionNo);
            }
            else
            {
                bw.Write(versionNoLen);
            }

            // DataType is written in both branches, so it is present even when there is no
            // logonInfo.
            if (logonInfo != null)
            {
                bw.Write((IPAddress.HostToNetworkOrder((short)DataType)));
                bw.Write(logonInfo);
            }
            else
            {
                bw.Write((IPAddress.HostToNetworkOrder((short)DataType)));
            }

            ms.Seek(0, SeekOrigin.Begin);
            buffer = ms.ToArray();

            return buffer;
        }

        public override void decode(byte[] data, int index, int count)
        {
            header.decode(data, index, count);
            MemoryStream ms = new MemoryStream(data, index + header.headerLen, count - header.headerLen);
            BinaryReader br = new BinaryReader(ms);
            heartBeatInt = (ushort)IPAddress.NetworkToHostOrder((short)br.ReadUInt16()); 
            versionNoLen = (byte)br.ReadByte();

            // A zero length means no version bytes, and VersionNo becomes null rather than an
            // empty array.
            if (versionNoLen != 0)
            {
                VersionNo = br.ReadBytes(versionNoLen);
            }
            else
            {
                VersionNo = null;
            }

            DataType = (ushort)IPAddress.NetworkToHostOrder((short)br.ReadUInt16());
            // Everything after the fixed fields and the version is logonInfo. In the example above
            // that is 38 − 20 − 5 − 5 = 8 bytes. Zero gives null logonInfo, and Math.Min keeps the
            // read inside the buffer.
            long length = (long)(getHeader().totalLen) - getHeader().headerLen - 5 - versionNoLen;
            if (length < 0)
            {
                throw new InvalidDataException("Invalid total length: " + getHeader().totalLen);
            }
            if (length != 0)
            {
                logonInfo = br.ReadBytes((int)Math.Min(length, ms.Length - ms.Position));
            }
            else
            {
                logonInfo = null;
            }
        }
        #endregion
    }
    #endregion

    #region LogonReply
    class LogonReply : AbstractMessage
    {
        #region LogonReply extended properties
        public byte SessionStatus { get; set; }
        public ushort DataType { get; set; }
        public byte[] LogonReplyData { get; set; }
        #endregion

        #region LogonReply constructed function
        public LogonReply(uint userID, uint gameID, uint servletID)
            : base(userID, gameID, servletID)
        {

        }

        public LogonReply()
        {

        }
        #endregion

        #region SocketMessage functions
        public override byte[] encode()
        {
            byte[] buffer = null;
            // The 3 fixed body bytes are 1 for SessionStatus and 2 for DataType. Example: 12 bytes
            // of LogonReplyData with no option data give totalLen 20 + 3 + 12 = 35.
            int dataLen = 3, extraLen = 20;

            header.msgType = (ushort)MESSAGE_TYPES.MSG_LOGON_REP;
            if (header.optionData != null)
            {
                extraLen += header.optionData.Length;
            }

            if (LogonReplyData != null)
            {
                dataLen += LogonReplyData.Length;
            }

            // totalLen counts the 3 fixed body bytes plus LogonReplyData.
            header.totalLen = (uint)(extraLen + dataLen);

            MemoryStream ms = new MemoryStream((int)header.totalLen);
            ms.Write(header.encode(), 0, header.headerLen);

            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(SessionStatus);
            bw.Write((IPAddress.HostToNetworkOrder((short)DataType)));
            if (LogonReplyData != null)
            {
                bw.Write(LogonReplyData);
            }

            ms.Seek(0, SeekOrigin.Begin);

            buffer = ms.ToArray();
            return buffer;
        }

        public override void decode(byte[] data, int index, int count)
        {
            header.decode(data, index, count);
            MemoryStream ms = new MemoryStream(data, index + header.headerLen, count - header.headerLen);
            BinaryReader br = new BinaryReader(ms);
            SessionStatus = (byte)br.ReadByte();
            DataType = (ushort)IPAddress.NetworkToHostOrder((short)br.ReadUInt16());

            // With totalLen 35 and headerLen 20 this gives 12 payload bytes. Zero leaves
            // LogonReplyData null, and a negative value is rejected.
            long length = (long)(getHeader().totalLen) - getHeader().headerLen - 3;
            if (length < 0)
            {
                throw new InvalidDataException("Invalid total length: " + getHeader().totalLen);
            }
            if (length != 0)
            {
                LogonReplyData = br.ReadBytes((int)Math.Min(length, ms.Length - ms.Position));
            }
            else
            {
                LogonReplyData = null;
            }
        }
        #endregion
    }
    #endregion

    #region Logout
    class Logout : AbstractMessage
    {
        #region Logout extended properties
        public byte SessionStatus { get; set; }
        public uint ReturnCode { get; set; }
        #endregion

        #region Logout constructed function
        public Logout(uint userID, uint gameID, uint servletID)
            : base(userID, gameID, servletID)
        {

        }

        public Logout()
        {

        }

        #endregion

        #region SocketMessage functions
        /// <summary>
        /// The body is a fixed 5 bytes, 1 for SessionStatus and 4 for ReturnCode, so without option
        /// data totalLen is 25.
        /// </summary>
        public override byte[] encode()
        {
            byte[] buffer = null;
            int dataLen = 5, extraLen = 20;

            header.msgType = (ushort)MESSAGE_TYPES.MSG_LOGOUT_REQ;
            if (header.optionData != null)
            {
                extraLen += header.optionData.Length;
            }
            header.totalLen = (uint)(extraLen + dataLen);

            MemoryStream ms = new MemoryStream((int)header.totalLen);
            ms.Write(header.encode(), 0, header.headerLen);

            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(SessionStatus);
            bw.Write((IPAddress.HostToNetworkOrder((int)ReturnCode)));

            ms.Seek(0, SeekOrigin.Begin);
            buffer = ms.ToArray();

            return buffer;
        }

        /// <summary>
        /// Reads only the fixed fields and never consults totalLen. A body shorter than 5 bytes
        /// makes BinaryReader throw EndOfStreamException.
        /// </summary>
        public override void decode(byte[] data, int index, int count)
        {
            header.decode(data, index, count);
            MemoryStream ms = new MemoryStream(data, index + header.headerLen, count - header.headerLen);
            BinaryReader br = new BinaryReader(ms);
            SessionStatus = (byte)br.ReadByte();
            ReturnCode = (uint)IPAddress.NetworkToHostOrder((int)br.ReadUInt32());
        }
        #endregion
    }
    #endregion

    #region LogoutReply
    class LogoutReply : AbstractMessage
    {
        #region LogoutReply extended properties
        public byte SessionStatus { get; set; }
        public uint ReturnCode { get; set; }
        #endregion

        #region LogoutReply constructed function
        public LogoutReply(uint userID, uint gameID, uint servletID)
            : base(userID, gameID, servletID)
        {

        }

        public LogoutReply()
        {

        }
        #endregion

        #region SocketMessage functions
        /// <summary>
        /// Same 5-byte layout as Logout, but written with the logout reply message type.
        /// </summary>
        public override byte[] encode()
        {
            byte[] buffer = null;
            int dataLen = 5, extraLen = 20;

            header.msgType = (ushort)MESSAGE_TYPES.MSG_LOGOUT_REP;
            if (header.optionData != null)
            {
                extraLen += header.optionData.Length;
            }
            header.totalLen = (uint)(extraLen + dataLen);

            MemoryStream ms = new MemoryStream((int)header.totalLen);
            ms.Write(header.encode(), 0, header.headerLen);

            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(SessionStatus);
            bw.Write((IPAddress.HostToNetworkOrder((int)ReturnCode)));

            ms.Seek(0, SeekOrigin.Begin);
            buffer = ms.ToArray();

            return buffer;
        }

        public override void decode(byte[] data, int index, int count)
        {
            header.decode(data, index, count);
            MemoryStream ms = new MemoryStream(data, index + header.headerLen, count - header.headerLen);
            BinaryReader br = new BinaryReader(ms);
            SessionStatus = (byte)br.ReadByte();
            ReturnCode = (uint)IPAddress.NetworkToHostOrder((int)br.ReadUInt32());
        }
        #endregion
    }
    #endregion
}
