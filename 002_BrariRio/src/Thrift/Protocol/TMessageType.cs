/*
 * Thrift message kinds, numbered 1 to 4 as in the Thrift wire format.
 */
namespace Thrift.Protocol
{
    public enum TMessageType
    {
        Call = 1,
        Reply = 2,
        Exception = 3,
        Oneway = 4,
    }
}
