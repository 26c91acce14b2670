namespace BrariRio
{
    /// <summary>
    /// Frame kinds written in Header.msgType; the values are those of MessageType.
    /// </summary>
    public enum MESSAGE_TYPES : ushort
    {
        MSG_LOGON_REQ = (ushort)MessageType.LOGON,
        MSG_LOGON_REP = (ushort)MessageType.LOGON_REPLY,
        MSG_LOGOUT_REQ = (ushort)MessageType.LOGOUT,
        MSG_LOGOUT_REP = (ushort)MessageType.LOGOUT_REPLY,
        MSG_REQUEST = (ushort)MessageType.REQUEST,
        MSG_RESPONSE = (ushort)MessageType.RESPONSE,
        MSG_INFO = (ushort)MessageType.INFO,
    }
}
