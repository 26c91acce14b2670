/*
 * Carries one SocialType value, sent as a 32-bit integer in field 1 of a Thrift struct.
 */
using Thrift.Protocol;

namespace com.lantevan.common
{
    public class SocialLike : TBase
    {
        public SocialType Type { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    // The integer is cast to SocialType without a range check, so a value with no
                    // named member is kept as its number.
                    Type = (SocialType)iprot.ReadI32();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("SocialLike"));
            // Type is always written, as 0 when it was never set.
            oprot.WriteFieldBegin(new TField("Type", TType.I32, 1));
            oprot.WriteI32((int)Type);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
