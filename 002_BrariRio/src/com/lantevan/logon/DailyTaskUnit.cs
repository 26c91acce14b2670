/*
 * Describes one task definition as a Thrift struct of eight fields. Read sets a property only when
 * both the field id and the wire type match, and Write emits the fields in id order 1 to 8. The
 * casts in each direction mirror each other, so the byte and enum values survive a write followed
 * by a read.
 */
using Thrift.Protocol;

namespace com.lantevan.logon
{
    public class DailyTaskUnit : TBase
    {
        public short TaskID { get; set; }
        public TaskType Type { get; set; }
        public byte Target { get; set; }
        public int TargetValue { get; set; }
        public byte NeedLevel { get; set; }
        public byte GunType { get; set; }
        public int RewardId { get; set; }
        public int RewardAmount { get; set; }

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
                // Each branch needs both the id and the type to match. For example, field 2
                // arriving as a string instead of I32 falls through to the skip branch, and Type
                // stays unchanged.
                if (field.ID == 1 && field.Type == TType.I16)
                {
                    TaskID = iprot.ReadI16();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    // The integer is cast straight to the enum, so Type can hold any 32-bit
                    // number, including one with no named TaskType member.
                    Type = (TaskType)iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.Byte)
                {
                    // ReadByte returns a signed value and the cast reinterprets it, so a wire
                    // value of -1 becomes 255 here. NeedLevel and GunType are read the same way.
                    Target = (byte)iprot.ReadByte();
                }
                else if (field.ID == 4 && field.Type == TType.I32)
                {
                    TargetValue = iprot.ReadI32();
                }
                else if (field.ID == 5 && field.Type == TType.Byte)
                {
                    NeedLevel = (byte)iprot.ReadByte();
                }
                else if (field.ID == 6 && field.Type == TType.Byte)
                {
                    GunType = (byte)iprot.ReadByte();
                }
                else if (field.ID == 7 && field.Type == TType.I32)
                {
                    RewardId = iprot.ReadI32();
                }
                else if (field.ID == 8 && field.Type == TType.I32)
                {
                    RewardAmount = iprot.ReadI32();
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
            oprot.WriteStructBegin(new TStruct("DailyTaskUnit"));
            oprot.WriteFieldBegin(new TField("TaskID", TType.I16, 1));
            oprot.WriteI16(TaskID);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("Type", TType.I32, 2));
            oprot.WriteI32((int)Type);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("Target", TType.Byte, 3));
            // The sbyte cast is the inverse of the read cast. Target 200 goes out as -56 and reads
            // back as 200, so the full 0 to 255 range survives the round trip.
            oprot.WriteByte((sbyte)Target);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("TargetValue", TType.I32, 4));
            oprot.WriteI32(TargetValue);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("NeedLevel", TType.Byte, 5));
            oprot.WriteByte((sbyte)NeedLevel);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("GunType", TType.Byte, 6));
            oprot.WriteByte((sbyte)GunType);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("RewardId", TType.I32, 7));
            oprot.WriteI32(RewardId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("RewardAmount", TType.I32, 8));
            oprot.WriteI32(RewardAmount);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
