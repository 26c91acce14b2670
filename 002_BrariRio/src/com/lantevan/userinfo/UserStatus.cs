/*
 * Carries a player's coin and diamond counts over Thrift. Write sends them as fields 1 and 2, both
 * 32-bit integers, and Read takes them back field by field until the stop marker. A field that is
 * missing from the stream leaves its property at the value it already had.
 */
using Thrift.Protocol;

namespace com.lantevan.userinfo
{
    public class UserStatus : TBase
    {
        public int Coins { get; set; }
        public int Diamonds { get; set; }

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
                // A field is taken only when both its id and its type match. A mismatch, such as
                // field 1 sent as I64, falls through to the skip below.
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    Coins = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    Diamonds = iprot.ReadI32();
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
            oprot.WriteStructBegin(new TStruct("UserStatus"));
            oprot.WriteFieldBegin(new TField("Coins", TType.I32, 1));
            oprot.WriteI32(Coins);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("Diamonds", TType.I32, 2));
            oprot.WriteI32(Diamonds);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
