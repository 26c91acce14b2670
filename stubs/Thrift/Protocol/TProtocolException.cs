// Stands in for the Thrift 0.9 C# runtime.
using System;

namespace Thrift.Protocol
{
    public class TProtocolException : Exception
    {
        public TProtocolException(string message) : base(message)
        {
        }
    }
}
