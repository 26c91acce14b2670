/*
 * Serializes a request pairing an int user ID with a string gift ID over Thrift. Read walks fields
 * until the stop marker, matching each by ID and wire type. Write always writes UserId and writes
 * GiftId only when it is not null.
 */
using Thrift.Protocol;

namespace com.lantevan.shop
{
    public class RequestOnReceiveGift : TBase
    {
        public int UserId { get; set; }
        public string GiftId { get; set; }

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
                else if (field.ID == 2 && field.Type == TType.String)
                {
                    GiftId = iprot.ReadString();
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
            oprot.WriteStructBegin(new TStruct("RequestOnReceiveGift"));
            oprot.WriteFieldBegin(new TField("UserId", TType.I32, 1));
            oprot.WriteI32(UserId);
            oprot.WriteFieldEnd();
            // An empty string is still written, but null is left out entirely, so a fresh
            // receiving instance ends up with GiftId null.
            if (GiftId != null)
            {
                oprot.WriteFieldBegin(new TField("GiftId", TType.String, 2));
                oprot.WriteString(GiftId);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
