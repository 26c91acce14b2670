/*
 * Holds one mission entry, an unlock index and a finished flag, as Thrift fields 1 and 2.
 * MissionProInfo reads and writes it nested inside its mission map.
 */
using Thrift.Protocol;

namespace com.lantevan.mission
{
    public class MissionItem : TBase
    {
        public int UnlockIndex { get; set; }
        public bool HasFinished { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            // Stops at the Stop marker and skips any field with an unexpected id or type, so extra
            // fields are ignored.
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    UnlockIndex = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.Bool)
                {
                    HasFinished = iprot.ReadBool();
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
            oprot.WriteStructBegin(new TStruct("MissionItem"));
            // Both values are always written, so a HasFinished of false still appears on the wire
            // explicitly.
            oprot.WriteFieldBegin(new TField("UnlockIndex", TType.I32, 1));
            oprot.WriteI32(UnlockIndex);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("HasFinished", TType.Bool, 2));
            oprot.WriteBool(HasFinished);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
