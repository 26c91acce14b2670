/*
 * Carries a gun ID and a flag named IsMainWeapon as Thrift fields 1 (i32) and 2 (bool). Both are
 * always written. On read, any field that is not received keeps its prior value, which is 0 and
 * false on a new instance.
 */
using Thrift.Protocol;

namespace com.lantevan.gun
{
    public class RequestEquipGun : TBase
    {
        public int GunId { get; set; }
        public bool IsMainWeapon { get; set; }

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
                else if (field.ID == 2 && field.Type == TType.Bool)
                {
                    IsMainWeapon = iprot.ReadBool();
                }
                else
                {
                    // Other IDs, and ID 2 arriving as a non-bool type, are skipped.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RequestEquipGun"));
            oprot.WriteFieldBegin(new TField("GunId", TType.I32, 1));
            oprot.WriteI32(GunId);
            oprot.WriteFieldEnd();
            // The flag is always sent, so false on the wire is an explicit value rather than an
            // absent field.
            oprot.WriteFieldBegin(new TField("IsMainWeapon", TType.Bool, 2));
            oprot.WriteBool(IsMainWeapon);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
