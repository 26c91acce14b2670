/*
 * Sends a task id and an increment amount as Thrift fields 1 and 2. Read fills both from the
 * stream and Write emits both.
 */
using Thrift.Protocol;

namespace com.lantevan.logon
{
    public class RequestUpdateDailyTaskStatus : TBase
    {
        public short TaskID { get; set; }
        public int IncValue { get; set; }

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
                // Only an I16 field 1 sets TaskID. An I32 field 1, for instance, is skipped, so
                // both sides must agree on the short type.
                if (field.ID == 1 && field.Type == TType.I16)
                {
                    TaskID = iprot.ReadI16();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    IncValue = iprot.ReadI32();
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
            oprot.WriteStructBegin(new TStruct("RequestUpdateDailyTaskStatus"));
            oprot.WriteFieldBegin(new TField("TaskID", TType.I16, 1));
            oprot.WriteI16(TaskID);
            oprot.WriteFieldEnd();
            // IncValue is written exactly as given, with no range check, so zero or negative
            // amounts pass through unchanged.
            oprot.WriteFieldBegin(new TField("IncValue", TType.I32, 2));
            oprot.WriteI32(IncValue);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
