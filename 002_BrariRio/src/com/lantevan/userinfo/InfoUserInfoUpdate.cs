/*
 * Serializes a user's nickname, image byte and user ID as a Thrift struct. Read accepts field 1 as
 * a string, 2 as a byte and 3 as an I32 until the stop marker. Write omits a null NickName but
 * always writes the other two fields.
 */
using Thrift.Protocol;

namespace com.lantevan.userinfo
{
    public class InfoUserInfoUpdate : TBase
    {
        public string NickName { get; set; }
        public byte DefaultImage { get; set; }
        public int UserId { get; set; }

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
                if (field.ID == 1 && field.Type == TType.String)
                {
                    NickName = iprot.ReadString();
                }
                else if (field.ID == 2 && field.Type == TType.Byte)
                {
                    // The signed byte from the wire is reinterpreted as unsigned: -128 reads as
                    // 128 and -1 as 255.
                    DefaultImage = (byte)iprot.ReadByte();
                }
                else if (field.ID == 3 && field.Type == TType.I32)
                {
                    UserId = iprot.ReadI32();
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
            oprot.WriteStructBegin(new TStruct("InfoUserInfoUpdate"));
            // Fields go out in ID order 1, 2, 3; when NickName is null the struct starts with
            // field 2, which Read handles because it matches by ID, not by position.
            if (NickName != null)
            {
                oprot.WriteFieldBegin(new TField("NickName", TType.String, 1));
                oprot.WriteString(NickName);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("DefaultImage", TType.Byte, 2));
            oprot.WriteByte((sbyte)DefaultImage);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("UserId", TType.I32, 3));
            oprot.WriteI32(UserId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
