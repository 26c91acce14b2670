/*
 * Keeps no data: Read steps over one whole struct and drops it, and Write produces an empty struct
 * with nothing but its stop field.
 */
using Thrift.Protocol;

namespace com.lantevan.common
{
    public class RequestFriend : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RequestFriend"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
