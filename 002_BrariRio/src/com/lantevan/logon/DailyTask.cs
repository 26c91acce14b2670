/*
 * Carries one task's progress as a Thrift struct of TaskID, CurrentValue and HasClaimed. Read
 * fills the properties from a protocol stream, and Write emits them as fields 1 to 3.
 */
using Thrift.Protocol;

namespace com.lantevan.logon
{
    public class DailyTask : TBase
    {
        public short TaskID { get; set; }
        public int CurrentValue { get; set; }
        public bool HasClaimed { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            // Loops until the Stop marker. A field whose id or wire type matches none of the three
            // cases is skipped, so a property missing from the input keeps its current value.
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.I16)
                {
                    TaskID = iprot.ReadI16();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    CurrentValue = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.Bool)
                {
                    HasClaimed = iprot.ReadBool();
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
            oprot.WriteStructBegin(new TStruct("DailyTask"));
            // All three fields are value types, so each is written unconditionally, in id order.
            oprot.WriteFieldBegin(new TField("TaskID", TType.I16, 1));
            oprot.WriteI16(TaskID);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("CurrentValue", TType.I32, 2));
            oprot.WriteI32(CurrentValue);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("HasClaimed", TType.Bool, 3));
            oprot.WriteBool(HasClaimed);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
