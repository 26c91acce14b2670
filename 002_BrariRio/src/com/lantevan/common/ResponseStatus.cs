/*
 * Carries one 32-bit RetCode in field 1 as a Thrift struct, with Read and Write mirroring each
 * other.
 */
using Thrift.Protocol;

namespace com.lantevan.common
{
    public class ResponseStatus : TBase
    {
        public int RetCode { get; set; }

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
                // Only an I32 field 1 sets RetCode; without it, RetCode stays as it was (0 on a
                // new object), so a missing code and a code of 0 that was sent look the same.
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    RetCode = iprot.ReadI32();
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
            oprot.WriteStructBegin(new TStruct("ResponseStatus"));
            // RetCode is always written, 0 included.
            oprot.WriteFieldBegin(new TField("RetCode", TType.I32, 1));
            oprot.WriteI32(RetCode);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
