/*
 * Returns the outcome of a bind as a Thrift struct: a bool FirstBind (field 1), an optional Guid
 * string (field 2) and a Uid integer (field 3). Write always sends the bool and the integer and
 * sends Guid only when it is non-null. Read picks up each field by ID and wire type.
 */
using Thrift.Protocol;

namespace com.lantevan.logon
{
    public class BindResponse : TBase
    {
        public bool FirstBind { get; set; }
        public string Guid { get; set; }
        public int Uid { get; set; }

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
                // Field 1 must arrive as a bool; if it is absent, FirstBind stays false on a new
                // instance.
                if (field.ID == 1 && field.Type == TType.Bool)
                {
                    FirstBind = iprot.ReadBool();
                }
                else if (field.ID == 2 && field.Type == TType.String)
                {
                    Guid = iprot.ReadString();
                }
                else if (field.ID == 3 && field.Type == TType.I32)
                {
                    Uid = iprot.ReadI32();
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
            oprot.WriteStructBegin(new TStruct("BindResponse"));
            oprot.WriteFieldBegin(new TField("FirstBind", TType.Bool, 1));
            oprot.WriteBool(FirstBind);
            oprot.WriteFieldEnd();
            // Guid is the only optional field here, so a null Guid produces a struct with just
            // fields 1 and 3.
            if (Guid != null)
            {
                oprot.WriteFieldBegin(new TField("Guid", TType.String, 2));
                oprot.WriteString(Guid);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("Uid", TType.I32, 3));
            oprot.WriteI32(Uid);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
