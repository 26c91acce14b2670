/*
 * Serializes a request made of an int user ID and a one-byte task ID with the Thrift protocol.
 * Read takes matching fields until the stop marker and skips the rest, and Write always emits both
 * fields.
 */
using Thrift.Protocol;

namespace com.lantevan.shop
{
    public class RequestGetTaskReward : TBase
    {
        public int Uid { get; set; }
        public byte TaskID { get; set; }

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
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    Uid = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.Byte)
                {
                    // ReadByte yields a signed byte and the cast reinterprets its bits, so a wire
                    // value of -1 becomes TaskID 255.
                    TaskID = (byte)iprot.ReadByte();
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
            oprot.WriteStructBegin(new TStruct("RequestGetTaskReward"));
            oprot.WriteFieldBegin(new TField("Uid", TType.I32, 1));
            oprot.WriteI32(Uid);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("TaskID", TType.Byte, 2));
            // The reverse cast maps 128 to 255 onto -128 to -1 on the wire, so every byte value
            // round-trips unchanged through Read.
            oprot.WriteByte((sbyte)TaskID);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
