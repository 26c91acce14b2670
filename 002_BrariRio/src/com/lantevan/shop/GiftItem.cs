/*
 * Carries one gift entry, a commodity type, an amount and two optional strings, across a Thrift
 * protocol; ResponseUserInit reads a list of these as its field 3. Read loops over incoming fields
 * until the stop marker and keeps only those whose ID and wire type both match. Write emits fields
 * 1 to 4 in ID order and leaves out strings that are null.
 */
using Thrift.Protocol;

namespace com.lantevan.shop
{
    public class GiftItem : TBase
    {
        public CommodityType Type { get; set; }
        public int Amount { get; set; }
        public string SenderName { get; set; }
        public string Description { get; set; }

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
                    // The cast accepts any 32-bit value, including ones that name no CommodityType
                    // member, so no range check happens here.
                    Type = (CommodityType)iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    Amount = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.String)
                {
                    SenderName = iprot.ReadString();
                }
                else if (field.ID == 4 && field.Type == TType.String)
                {
                    Description = iprot.ReadString();
                }
                else
                {
                    // Unknown IDs, and known IDs with an unexpected wire type, are consumed and
                    // dropped, so the matching property keeps whatever value it had before Read.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("GiftItem"));
            oprot.WriteFieldBegin(new TField("Type", TType.I32, 1));
            oprot.WriteI32((int)Type);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("Amount", TType.I32, 2));
            oprot.WriteI32(Amount);
            oprot.WriteFieldEnd();
            // A null string is omitted rather than written, so reading that output leaves
            // SenderName untouched on the receiving instance.
            if (SenderName != null)
            {
                oprot.WriteFieldBegin(new TField("SenderName", TType.String, 3));
                oprot.WriteString(SenderName);
                oprot.WriteFieldEnd();
            }
            if (Description != null)
            {
                oprot.WriteFieldBegin(new TField("Description", TType.String, 4));
                oprot.WriteString(Description);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
