/*
 * Serializes a bind request made of two strings, BindId and Guid, and a BindType enum as Thrift
 * fields 1 to 3. Write emits the strings only when they are non-null but always emits the enum as
 * an i32. Read assigns each field that arrives with the expected ID and type.
 */
using Thrift.Protocol;

namespace com.lantevan.logon
{
    public class BindRequest : TBase
    {
        public string BindId { get; set; }
        public string Guid { get; set; }
        public BindType BindType { get; set; }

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
                    BindId = iprot.ReadString();
                }
                else if (field.ID == 2 && field.Type == TType.String)
                {
                    Guid = iprot.ReadString();
                }
                else if (field.ID == 3 && field.Type == TType.I32)
                {
                    // The enum is taken from a raw i32 by a cast, so values outside BindType's
                    // members pass through unchanged.
                    BindType = (BindType)iprot.ReadI32();
                }
                else
                {
                    // Unrecognized or mistyped fields are skipped, and properties that are not
                    // received keep their current values.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("BindRequest"));
            if (BindId != null)
            {
                oprot.WriteFieldBegin(new TField("BindId", TType.String, 1));
                oprot.WriteString(BindId);
                oprot.WriteFieldEnd();
            }
            if (Guid != null)
            {
                oprot.WriteFieldBegin(new TField("Guid", TType.String, 2));
                oprot.WriteString(Guid);
                oprot.WriteFieldEnd();
            }
            // An enum cannot be null, so BindType is sent every time; on a new instance that is
            // its 0 value.
            oprot.WriteFieldBegin(new TField("BindType", TType.I32, 3));
            oprot.WriteI32((int)BindType);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
