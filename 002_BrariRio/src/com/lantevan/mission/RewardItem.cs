/*
 * Holds no data. Read discards an entire incoming struct along with any fields it has, and Write
 * sends an empty struct.
 */
using Thrift.Protocol;

namespace com.lantevan.mission
{
    public class RewardItem : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RewardItem"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
