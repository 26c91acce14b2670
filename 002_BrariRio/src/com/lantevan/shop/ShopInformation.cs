/*
 * Exchanges an empty Thrift struct: Write outputs only the stop marker, while Read skips a full
 * struct and ignores any fields it holds.
 */
using Thrift.Protocol;

namespace com.lantevan.shop
{
    public class ShopInformation : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ShopInformation"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
