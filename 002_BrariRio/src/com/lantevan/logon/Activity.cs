/*
 * Treated as an empty Thrift struct: Read discards one complete struct from the protocol, and
 * Write emits only a struct with its stop marker.
 */
using Thrift.Protocol;

namespace com.lantevan.logon
{
    public class Activity : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("Activity"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
