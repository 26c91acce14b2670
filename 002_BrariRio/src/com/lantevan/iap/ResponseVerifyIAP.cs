using Thrift.Protocol;

namespace com.lantevan.iap
{
    public class ResponseVerifyIAP : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ResponseVerifyIAP"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
