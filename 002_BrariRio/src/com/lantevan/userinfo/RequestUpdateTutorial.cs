/*
 * Carries no data: Write outputs a struct holding only the stop marker, and Read consumes and
 * throws away one entire struct.
 */
using Thrift.Protocol;

namespace com.lantevan.userinfo
{
    public class RequestUpdateTutorial : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("RequestUpdateTutorial"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
