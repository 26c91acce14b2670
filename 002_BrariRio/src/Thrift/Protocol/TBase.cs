/*
 * Thrift struct contract: a struct reads and writes itself through a TProtocol.
 */
namespace Thrift.Protocol
{
    public interface TBase
    {
        void Read(TProtocol tProtocol);

        void Write(TProtocol tProtocol);
    }
}
