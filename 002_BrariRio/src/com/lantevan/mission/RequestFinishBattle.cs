/*
 * Reports a finished battle as a Thrift struct of user id, task id, success flag and an optional
 * nested FinishRequestData. For field 4, Read hands the stream to FinishRequestData.Read and Write
 * hands it to FinishRequestData.Write, so the nested struct is encoded inline.
 */
using Thrift.Protocol;

namespace com.lantevan.mission
{
    public class RequestFinishBattle : TBase
    {
        public int UserId { get; set; }
        public int TaskId { get; set; }
        public bool IsSuccess { get; set; }
        public FinishRequestData FinishData { get; set; }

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
                // Only I32 ids, a Bool flag and a Struct field 4 are accepted. Anything else,
                // including a field 4 with a different wire type, is skipped whole.
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    UserId = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    TaskId = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.Bool)
                {
                    IsSuccess = iprot.ReadBool();
                }
                else if (field.ID == 4 && field.Type == TType.Struct)
                {
                    // A new FinishRequestData is created for each field 4, so a repeated field
                    // replaces the earlier one rather than merging with it. Without field 4,
                    // FinishData stays null on a fresh object.
                    FinishData = new FinishRequestData();
                    FinishData.Read(iprot);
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
            oprot.WriteStructBegin(new TStruct("RequestFinishBattle"));
            oprot.WriteFieldBegin(new TField("UserId", TType.I32, 1));
            oprot.WriteI32(UserId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("TaskId", TType.I32, 2));
            oprot.WriteI32(TaskId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("IsSuccess", TType.Bool, 3));
            oprot.WriteBool(IsSuccess);
            oprot.WriteFieldEnd();
            // A null FinishData omits field 4 entirely. The three value fields before it are
            // always written.
            if (FinishData != null)
            {
                oprot.WriteFieldBegin(new TField("FinishData", TType.Struct, 4));
                FinishData.Write(oprot);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
