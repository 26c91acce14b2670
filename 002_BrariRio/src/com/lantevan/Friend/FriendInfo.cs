/*
 * Carries one friend's nickname, level and default picture in Thrift fields 1 to 3; Read and Write
 * mirror each other, so a written FriendInfo reads back with the same values.
 */
using Thrift.Protocol;

namespace com.lantevan.Friend
{
    public class FriendInfo : TBase
    {
        public string NickName { get; set; }
        public byte Level { get; set; }
        public byte DefaultImage { get; set; }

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
                // A field is taken only when both its ID and its wire type match; any other field,
                // including a known ID sent with another type, goes to Skip so the following
                // fields stay in step.
                if (field.ID == 1 && field.Type == TType.String)
                {
                    NickName = iprot.ReadString();
                }
                else if (field.ID == 2 && field.Type == TType.Byte)
                {
                    // ReadByte gives a signed byte, so the cast wraps negatives: -56 on the wire
                    // becomes Level 200.
                    Level = (byte)iprot.ReadByte();
                }
                else if (field.ID == 3 && field.Type == TType.Byte)
                {
                    DefaultImage = (byte)iprot.ReadByte();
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
            oprot.WriteStructBegin(new TStruct("FriendInfo"));
            // A null NickName is left out, while Level and DefaultImage are always written, as 0
            // when never set.
            if (NickName != null)
            {
                oprot.WriteFieldBegin(new TField("NickName", TType.String, 1));
                oprot.WriteString(NickName);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("Level", TType.Byte, 2));
            oprot.WriteByte((sbyte)Level);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("DefaultImage", TType.Byte, 3));
            oprot.WriteByte((sbyte)DefaultImage);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
