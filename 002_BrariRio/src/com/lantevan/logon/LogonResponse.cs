/*
 * Carries a logon reply made of a user id and a NeedUpdate flag, serialized as Thrift fields 1 and
 * 2 by the matching Read and Write methods.
 */
using Thrift.Protocol;

namespace com.lantevan.logon
{
    public class LogonResponse : TBase
    {
        public int Uid { get; set; }
        public bool NeedUpdate { get; set; }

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
                // Fields with a mismatched id or type are skipped rather than rejected. A reply
                // missing field 1 therefore leaves Uid at 0 on a fresh object.
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    Uid = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.Bool)
                {
                    NeedUpdate = iprot.ReadBool();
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
            oprot.WriteStructBegin(new TStruct("LogonResponse"));
            // Both fields are written every time, even at 0 or false, so a receiver never sees
            // them as absent.
            oprot.WriteFieldBegin(new TField("Uid", TType.I32, 1));
            oprot.WriteI32(Uid);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("NeedUpdate", TType.Bool, 2));
            oprot.WriteBool(NeedUpdate);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
