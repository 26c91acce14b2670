/*
 * Works as a field-less Thrift message. Read skips one complete struct from the stream, and Write
 * writes just the stop marker.
 */
using Thrift.Protocol;

namespace com.lantevan.mission
{
    public class RspOnFinishBattle : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RspOnFinishBattle"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
