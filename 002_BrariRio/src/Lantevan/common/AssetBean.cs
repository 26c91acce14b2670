/*
 * A Thrift struct with a string URL as field 1 and an i32 Size as field 2, read and written by
 * hand through TProtocol. Read loops until the Stop marker. It skips any field whose id or wire
 * type does not match, so unknown or retyped fields are tolerated. Write leaves URL out when it is
 * null but always writes Size, so a Size of 0 is still sent.
 */
using Thrift.Protocol;

namespace Lantevan.common
{
    public class AssetBean : TBase
    {
        public string URL { get; set; }
        public int Size { get; set; }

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
                    URL = iprot.ReadString();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    Size = iprot.ReadI32();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                // Each field, read or skipped, must be closed before the next ReadFieldBegin.
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AssetBean"));
            if (URL != null)
            {
                oprot.WriteFieldBegin(new TField("URL", TType.String, 1));
                oprot.WriteString(URL);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("Size", TType.I32, 2));
            oprot.WriteI32(Size);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
