/*
 * Acts as an empty Thrift message: Write emits no fields, and Read skips a whole struct and
 * ignores whatever fields it contains.
 */
using Thrift.Protocol;

namespace com.lantevan.userinfo
{
    public class RequestInit : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RequestInit"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
