/*
 * Carries a single optional string, Url, to and from a Thrift protocol as field 1 of a struct;
 * Read and Write mirror each other, so a value written by one comes back through the other.
 */
using Thrift.Protocol;

namespace com.lantevan.common
{
    public class SocialLikeResponse : TBase
    {
        public string Url { get; set; }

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
                // Field 1 is taken only when its wire type is string; the same ID with any other
                // type falls to the skip branch.
                if (field.ID == 1 && field.Type == TType.String)
                {
                    Url = iprot.ReadString();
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
            oprot.WriteStructBegin(new TStruct("SocialLikeResponse"));
            // A null Url is left out entirely, so a reader finds no field 1 and Url stays null on
            // a new instance.
            if (Url != null)
            {
                oprot.WriteFieldBegin(new TField("Url", TType.String, 1));
                oprot.WriteString(Url);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
