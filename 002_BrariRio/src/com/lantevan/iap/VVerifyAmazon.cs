using Thrift.Protocol;

namespace com.lantevan.iap
{
    public class VVerifyAmazon : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("VVerifyAmazon"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
