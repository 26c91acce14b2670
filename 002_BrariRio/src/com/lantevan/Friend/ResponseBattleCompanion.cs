/*
 * Holds no fields: Read skips one whole struct without keeping anything, and Write sends just an
 * empty struct that ends at its stop marker.
 */
using Thrift.Protocol;

namespace com.lantevan.Friend
{
    public class ResponseBattleCompanion : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ResponseBattleCompanion"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
