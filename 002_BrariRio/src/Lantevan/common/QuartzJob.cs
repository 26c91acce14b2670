/*
 * A Thrift struct with no fields: Read skips one whole struct of any content, and Write emits an
 * empty one.
 */
using Thrift.Protocol;

namespace Lantevan.common
{
    public class QuartzJob : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("QuartzJob"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
