/*
 * Models a struct with no fields: Read consumes and discards one whole incoming struct, and Write
 * emits just an empty struct.
 */
using Thrift.Protocol;

namespace com.lantevan.shop
{
    public class ResponseGetTaskReward : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ResponseGetTaskReward"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
