/*
 * Packs four values into a Thrift struct: gun ID and user ID as i32 fields 1 and 2, a byte named
 * ProIndex as field 3 and a bool named IsCoinsBuy as field 4. Write emits all four in ID order
 * every time. Read matches each incoming field by ID and type and skips anything else.
 */
using Thrift.Protocol;

namespace com.lantevan.gun
{
    public class RequestUpgradeGun : TBase
    {
        public int GunId { get; set; }
        public int UserId { get; set; }
        public byte ProIndex { get; set; }
        public bool IsCoinsBuy { get; set; }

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
                    GunId = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    UserId = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.Byte)
                {
                    // The signed wire byte is cast back to byte, so -128 reads as 128.
                    ProIndex = (byte)iprot.ReadByte();
                }
                else if (field.ID == 4 && field.Type == TType.Bool)
                {
                    IsCoinsBuy = iprot.ReadBool();
                }
                else
                {
                    // Skipped fields leave their property unchanged.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RequestUpgradeGun"));
            oprot.WriteFieldBegin(new TField("GunId", TType.I32, 1));
            oprot.WriteI32(GunId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("UserId", TType.I32, 2));
            oprot.WriteI32(UserId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("ProIndex", TType.Byte, 3));
            // ProIndex goes out as sbyte, so values above 127 wrap; for example, 128 is sent as
            // -128 and restored by the cast in Read.
            oprot.WriteByte((sbyte)ProIndex);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("IsCoinsBuy", TType.Bool, 4));
            oprot.WriteBool(IsCoinsBuy);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
