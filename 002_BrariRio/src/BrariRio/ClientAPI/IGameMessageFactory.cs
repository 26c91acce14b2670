/*
 * Turns a Thrift message into a short index and bytes, and builds one back from an int index and a
 * byte array.
 */
namespace BrariRio.ClientAPI
{
    using global::Thrift.Protocol;

    public interface IGameMessageFactory
    {
        short getIndex(TBase msg);
        byte[] serialize(TBase msg);
        TBase create(int index, byte[] data);
    }
}
