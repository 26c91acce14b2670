/*
 * Carries no data: Read passes over a complete incoming Thrift struct, fields and all, and Write
 * sends just an empty struct.
 */
using Thrift.Protocol;

namespace com.lantevan.device
{
    public class RequestSpeedProduce : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RequestSpeedProduce"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
