using Thrift.Protocol;

namespace com.lantevan.iap
{
    public class VerifyPara : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("VerifyPara"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
