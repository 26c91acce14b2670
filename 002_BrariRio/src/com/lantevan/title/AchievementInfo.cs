/*
 * Carries one achievement's state, three ints and a claimed flag, as a Thrift struct; UserInfo
 * reads and writes it as the value type of its achievement map. Read loops until the stop marker
 * and assigns each field only when both its ID and wire type match. Write always emits all four
 * fields in ID order.
 */
using Thrift.Protocol;

namespace com.lantevan.title
{
    public class AchievementInfo : TBase
    {
        public int Id { get; set; }
        public int StarLevel { get; set; }
        public int CurrValue { get; set; }
        public bool HasClaimed { get; set; }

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
                    Id = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    StarLevel = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.I32)
                {
                    CurrValue = iprot.ReadI32();
                }
                else if (field.ID == 4 && field.Type == TType.Bool)
                {
                    // Field 4 must arrive typed as Bool; an int carrying the same ID falls through
                    // to the skip below and leaves HasClaimed unchanged.
                    HasClaimed = iprot.ReadBool();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Every field is a value type, so there is no null check and a default instance still
        /// serializes as 0, 0, 0 and false.
        /// </summary>
        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AchievementInfo"));
            oprot.WriteFieldBegin(new TField("Id", TType.I32, 1));
            oprot.WriteI32(Id);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("StarLevel", TType.I32, 2));
            oprot.WriteI32(StarLevel);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("CurrValue", TType.I32, 3));
            oprot.WriteI32(CurrValue);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("HasClaimed", TType.Bool, 4));
            oprot.WriteBool(HasClaimed);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
