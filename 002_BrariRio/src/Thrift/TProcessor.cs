/*
 * Handles one message, reading from an input protocol and writing to an output protocol; the bool
 * reports the outcome.
 */
using Thrift.Protocol;

namespace Thrift
{
    public interface TProcessor
    {
        bool Process(TProtocol iprot, TProtocol oprot);
    }
}
