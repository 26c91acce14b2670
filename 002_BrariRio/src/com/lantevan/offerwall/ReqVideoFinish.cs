/*
 * An empty Thrift message. Read skips one struct, fields and all, and Write emits only the stop
 * marker and the struct end.
 */
using Thrift.Protocol;

namespace com.lantevan.offerwall
{
    public class ReqVideoFinish : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqVideoFinish"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
