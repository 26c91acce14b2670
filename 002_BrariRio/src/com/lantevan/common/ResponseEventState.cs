/*
 * Carries a bool GemsDiscount in field 1 and a 32-bit GiftCount in field 2 as a Thrift struct.
 */
using Thrift.Protocol;

namespace com.lantevan.common
{
    public class ResponseEventState : TBase
    {
        public bool GemsDiscount { get; set; }
        public int GiftCount { get; set; }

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
                // A field missing from the stream leaves its property unchanged, which is false or
                // 0 on a new object; a known ID arriving with the wrong type is skipped rather
                // than read.
                if (field.ID == 1 && field.Type == TType.Bool)
                {
                    GemsDiscount = iprot.ReadBool();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    GiftCount = iprot.ReadI32();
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
            oprot.WriteStructBegin(new TStruct("ResponseEventState"));
            // Both fields are always written, so a false GemsDiscount and a GiftCount of 0 still
            // go on the wire as fields 1 and 2.
            oprot.WriteFieldBegin(new TField("GemsDiscount", TType.Bool, 1));
            oprot.WriteBool(GemsDiscount);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("GiftCount", TType.I32, 2));
            oprot.WriteI32(GiftCount);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
