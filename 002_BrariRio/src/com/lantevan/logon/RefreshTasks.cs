/*
 * Defines a field-less Thrift message. Read discards a whole incoming struct, including any fields
 * it has, and Write emits only the stop marker.
 */
using Thrift.Protocol;

namespace com.lantevan.logon
{
    public class RefreshTasks : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RefreshTasks"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
