/*
 * Represents a message with no fields: Write sends an empty struct and Read skips over one whole
 * struct without keeping any of its contents.
 */
using Thrift.Protocol;

namespace com.lantevan.title
{
    public class RequestClaimAchievement : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RequestClaimAchievement"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
