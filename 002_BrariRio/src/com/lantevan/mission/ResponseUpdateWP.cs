/*
 * Defines an empty Thrift message. Read skips one whole struct and keeps nothing, while Write
 * emits a struct containing only the stop marker.
 */
using Thrift.Protocol;

namespace com.lantevan.mission
{
    public class ResponseUpdateWP : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ResponseUpdateWP"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
