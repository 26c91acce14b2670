/*
 * Internal factory that builds an IMessage either from a short message type or from a high and low
 * int pair.
 */
namespace BrariRio.Message
{
    internal interface IMessageFactory
    {
        IMessage createMessage(short messageType);
        IMessage createMessage(int high, int low);
    }
}
