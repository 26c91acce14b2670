/*
 * A Thrift struct with no fields: Write sends an empty struct, and Read skips one whole incoming
 * struct without keeping any data.
 */
using Thrift.Protocol;

namespace com.lantevan.gun
{
    public class GunConfigStruct : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("GunConfigStruct"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
