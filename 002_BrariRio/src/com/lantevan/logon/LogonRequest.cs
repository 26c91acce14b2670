/*
 * Holds a logon request of three optional strings, read from and written to a Thrift protocol as
 * fields 1 to 3. Write leaves out any string that is null instead of sending it.
 */
using Thrift.Protocol;

namespace com.lantevan.logon
{
    public class LogonRequest : TBase
    {
        public string Guid { get; set; }
        public string GcmRegID { get; set; }
        public string Version { get; set; }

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
                // Each field is accepted only with the String wire type, and anything else is
                // skipped. On a new instance, a field absent from the input leaves its property
                // null.
                if (field.ID == 1 && field.Type == TType.String)
                {
                    Guid = iprot.ReadString();
                }
                else if (field.ID == 2 && field.Type == TType.String)
                {
                    GcmRegID = iprot.ReadString();
                }
                else if (field.ID == 3 && field.Type == TType.String)
                {
                    Version = iprot.ReadString();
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
            oprot.WriteStructBegin(new TStruct("LogonRequest"));
            // A null string is omitted rather than written as empty, so a reader treats the field
            // as absent. An empty, non-null string is still written.
            if (Guid != null)
            {
                oprot.WriteFieldBegin(new TField("Guid", TType.String, 1));
                oprot.WriteString(Guid);
                oprot.WriteFieldEnd();
            }
            if (GcmRegID != null)
            {
                oprot.WriteFieldBegin(new TField("GcmRegID", TType.String, 2));
                oprot.WriteString(GcmRegID);
                oprot.WriteFieldEnd();
            }
            if (Version != null)
            {
                oprot.WriteFieldBegin(new TField("Version", TType.String, 3));
                oprot.WriteString(Version);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
