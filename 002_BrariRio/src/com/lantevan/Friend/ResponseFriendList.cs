/*
 * Has no fields of its own: Read passes over an entire incoming struct, and Write puts out an
 * empty struct closed by the stop field.
 */
using Thrift.Protocol;

namespace com.lantevan.Friend
{
    public class ResponseFriendList : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ResponseFriendList"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
