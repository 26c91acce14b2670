/*
 * Carries a name string, a 32-bit user ID and a one-byte avatar ID in fields 1 to 3 as a Thrift
 * struct.
 */
using Thrift.Protocol;

namespace com.lantevan.common
{
    public class RequestUpdateName : TBase
    {
        public string Name { get; set; }
        public int UserId { get; set; }
        public byte AvatarId { get; set; }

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
                // Each field is taken only when its ID and its wire type both match; anything else
                // is skipped, so later fields are still read in step.
                if (field.ID == 1 && field.Type == TType.String)
                {
                    Name = iprot.ReadString();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    UserId = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.Byte)
                {
                    // The signed byte from the wire is cast back to byte, so an AvatarId of 200,
                    // sent as -56, reads back as 200.
                    AvatarId = (byte)iprot.ReadByte();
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
            oprot.WriteStructBegin(new TStruct("RequestUpdateName"));
            // Only Name is optional on the way out: a null Name is omitted, while UserId and
            // AvatarId are always written.
            if (Name != null)
            {
                oprot.WriteFieldBegin(new TField("Name", TType.String, 1));
                oprot.WriteString(Name);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("UserId", TType.I32, 2));
            oprot.WriteI32(UserId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("AvatarId", TType.Byte, 3));
            oprot.WriteByte((sbyte)AvatarId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
