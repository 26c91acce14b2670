/*
 * Serves as an empty Thrift message. Read skips one full struct from the stream without storing
 * anything, and Write sends just a stop marker.
 */
using Thrift.Protocol;

namespace com.lantevan.logon
{
    public class ResponseOnRefreshTasks : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ResponseOnRefreshTasks"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
