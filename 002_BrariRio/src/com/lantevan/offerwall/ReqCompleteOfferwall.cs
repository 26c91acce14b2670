/*
 * Read consumes one full struct and drops its contents, and Write sends a struct with nothing but
 * the stop marker.
 */
using Thrift.Protocol;

namespace com.lantevan.offerwall
{
    public class ReqCompleteOfferwall : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqCompleteOfferwall"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
