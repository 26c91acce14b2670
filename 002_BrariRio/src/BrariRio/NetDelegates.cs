/*
 * Callback shapes for logon and logout results, which carry a session status byte, for request
 * replies, and for received byte slices.
 */
namespace BrariRio
{
    public delegate void onLogon(byte sessionStatus, ushort dataType, byte[] logonReplyData);

    public delegate void onLogout(byte sessionStatus, uint returnCode);

    public delegate void onRequest(ushort dataType, byte[] reply);

    public delegate void processBuffer(byte[] buf, int offset, int count);
}
