/*
 * Moves four device values, three 32-bit integers and one byte, between this object and a Thrift
 * struct with field IDs 1 to 4. Read loops over incoming fields until the stop marker and matches
 * each one by both ID and wire type. Write always emits all four in ID order.
 */
using Thrift.Protocol;

namespace com.lantevan.device
{
    public class DeviceInformation : TBase
    {
        public int Id { get; set; }
        public int Amount { get; set; }
        public byte Level { get; set; }
        public int LeftTime { get; set; }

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
                    Id = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    Amount = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.Byte)
                {
                    // ReadByte yields a signed byte and the cast wraps negatives, so a wire value
                    // of -56 becomes Level 200.
                    Level = (byte)iprot.ReadByte();
                }
                else if (field.ID == 4 && field.Type == TType.I32)
                {
                    LeftTime = iprot.ReadI32();
                }
                else
                {
                    // An unknown ID or a mismatched type is consumed and dropped rather than
                    // failing, and the matching property keeps whatever it held before.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("DeviceInformation"));
            oprot.WriteFieldBegin(new TField("Id", TType.I32, 1));
            oprot.WriteI32(Id);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("Amount", TType.I32, 2));
            oprot.WriteI32(Amount);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("Level", TType.Byte, 3));
            // Level is cast to sbyte for the wire, so 200 is sent as -56 and is restored to 200 by
            // the cast in Read.
            oprot.WriteByte((sbyte)Level);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("LeftTime", TType.I32, 4));
            oprot.WriteI32(LeftTime);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
