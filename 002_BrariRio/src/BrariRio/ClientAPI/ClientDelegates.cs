/*
 * Callback signatures for disconnects, log lines with a tag, and incoming Thrift messages that
 * come with a caller-supplied status object.
 */
namespace BrariRio.ClientAPI
{
    using global::Thrift.Protocol;

    public delegate void onDisconnect();

    public delegate void onLogger(string tag, string message);

    public delegate void onMessage(TBase message, object status);
}
