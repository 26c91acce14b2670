/*
 * Wraps a single int user ID as a one-field Thrift struct: Write always emits it as field 1, and
 * Read stores it only when it arrives as field 1 with type I32.
 */
using Thrift.Protocol;

namespace com.lantevan.shop
{
    public class RequestOnReceiveAllGift : TBase
    {
        public int UserId { get; set; }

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
                    UserId = iprot.ReadI32();
                }
                else
                {
                    // Any other field is consumed and dropped so the loop stays aligned on the
                    // next field header; a missing field 1 leaves UserId at its prior value.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RequestOnReceiveAllGift"));
            oprot.WriteFieldBegin(new TField("UserId", TType.I32, 1));
            oprot.WriteI32(UserId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
