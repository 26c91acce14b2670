/*
 * Holds two strings, UserId and ReceiptId, as Thrift fields 1 and 2, and is read and written as an
 * element of the ParaList in VRequestVerifyAmazonIAB. Both strings are optional on the wire: each
 * is written only when it is non-null.
 */
using Thrift.Protocol;

namespace com.lantevan.iap
{
    public class VVerifyAmazon : TBase
    {
        public string UserId { get; set; }
        public string ReceiptId { get; set; }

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
                // Only string-typed fields 1 and 2 are taken and anything else is skipped, so an
                // absent string stays null on a new instance.
                if (field.ID == 1 && field.Type == TType.String)
                {
                    UserId = iprot.ReadString();
                }
                else if (field.ID == 2 && field.Type == TType.String)
                {
                    ReceiptId = iprot.ReadString();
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
            oprot.WriteStructBegin(new TStruct("VVerifyAmazon"));
            if (UserId != null)
            {
                oprot.WriteFieldBegin(new TField("UserId", TType.String, 1));
                oprot.WriteString(UserId);
                oprot.WriteFieldEnd();
            }
            // The two null checks are independent, so either string can be sent alone; an empty
            // string is still written.
            if (ReceiptId != null)
            {
                oprot.WriteFieldBegin(new TField("ReceiptId", TType.String, 2));
                oprot.WriteString(ReceiptId);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
