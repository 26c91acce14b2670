/*
 * Bundles three optional strings, OrderId, SignedData and Signature, as Thrift string fields 1 to
 * 3, and serves as the element type of RequestVerifyIAP.ParaList. Read accepts each field only
 * with the string type and skips the rest. Write leaves out any string that is null, so a null
 * property comes back as null.
 */
using Thrift.Protocol;

namespace com.lantevan.iap
{
    public class VerifyPara : TBase
    {
        public string OrderId { get; set; }
        public string SignedData { get; set; }
        public string Signature { get; set; }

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
                    OrderId = iprot.ReadString();
                }
                else if (field.ID == 2 && field.Type == TType.String)
                {
                    SignedData = iprot.ReadString();
                }
                else if (field.ID == 3 && field.Type == TType.String)
                {
                    Signature = iprot.ReadString();
                }
                else
                {
                    // Fields with other IDs or types are skipped whole, which keeps the reader
                    // positioned at the next field header.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("VerifyPara"));
            if (OrderId != null)
            {
                oprot.WriteFieldBegin(new TField("OrderId", TType.String, 1));
                oprot.WriteString(OrderId);
                oprot.WriteFieldEnd();
            }
            if (SignedData != null)
            {
                oprot.WriteFieldBegin(new TField("SignedData", TType.String, 2));
                oprot.WriteString(SignedData);
                oprot.WriteFieldEnd();
            }
            if (Signature != null)
            {
                oprot.WriteFieldBegin(new TField("Signature", TType.String, 3));
                oprot.WriteString(Signature);
                oprot.WriteFieldEnd();
            }
            // The stop marker ends the struct even if all three strings were null, which gives an
            // empty nested struct inside the list.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
