/*
 * Defines a message with no payload: Read discards one complete incoming struct, and Write
 * produces an empty struct holding only the stop marker.
 */
using Thrift.Protocol;

namespace com.lantevan.userinfo
{
    public class RequestGetDailyTask : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RequestGetDailyTask"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
