using Thrift.Protocol;

namespace com.lantevan.iap
{
    public class VerifyResult : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("VerifyResult"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
