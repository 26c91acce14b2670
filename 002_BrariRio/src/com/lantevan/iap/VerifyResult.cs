/*
 * Pairs an order ID string with an IAPResult enum as Thrift fields 1 and 2, and is the element
 * type of ResponseVerifyIAP.ResultList.
 */
using Thrift.Protocol;

namespace com.lantevan.iap
{
    public class VerifyResult : TBase
    {
        public string OrderId { get; set; }
        public IAPResult Result { get; set; }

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
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    // The i32 is cast straight to IAPResult, so an integer with no matching member
                    // is stored unchanged.
                    Result = (IAPResult)iprot.ReadI32();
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
            oprot.WriteStructBegin(new TStruct("VerifyResult"));
            // OrderId is optional on the wire, but Result is always written as its int value, even
            // when it is the enum's default of 0.
            if (OrderId != null)
            {
                oprot.WriteFieldBegin(new TField("OrderId", TType.String, 1));
                oprot.WriteString(OrderId);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("Result", TType.I32, 2));
            oprot.WriteI32((int)Result);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
