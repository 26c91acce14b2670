/*
 * Contract that hands a Thrift message, together with an extra context object, to handling code.
 */
namespace BrariRio.ClientAPI
{
    using global::Thrift.Protocol;

    public interface IGameMessageCracker
    {
        void dispatch(TBase msg, object obj);
    }
}
