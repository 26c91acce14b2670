/*
 * Holds four integer gem amounts sent as a Thrift struct, which ResponseUserInit reads as its
 * field 5. Read consumes fields until the stop marker, storing each I32 whose ID is 1 to 4 and
 * skipping everything else. Write always emits all four in ID order.
 */
using Thrift.Protocol;

namespace com.lantevan.userinfo
{
    public class ConfigFileData : TBase
    {
        public int ReviveGems { get; set; }
        public int FullWPGems { get; set; }
        public int UpgradeAPKGems { get; set; }
        public int BindGems { get; set; }

        /// <summary>
        /// Read does not reset the properties first, so an amount absent from the input keeps its
        /// previous value, which is zero on a fresh instance.
        /// </summary>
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
                    ReviveGems = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    FullWPGems = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.I32)
                {
                    UpgradeAPKGems = iprot.ReadI32();
                }
                else if (field.ID == 4 && field.Type == TType.I32)
                {
                    BindGems = iprot.ReadI32();
                }
                else
                {
                    // Skip needs the field's own wire type to know how much to consume, which
                    // keeps the loop positioned at the next field header.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            // Read here matches fields by numeric ID and type only, so the names given to TField
            // play no part in decoding.
            oprot.WriteStructBegin(new TStruct("ConfigFileData"));
            oprot.WriteFieldBegin(new TField("ReviveGems", TType.I32, 1));
            oprot.WriteI32(ReviveGems);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("FullWPGems", TType.I32, 2));
            oprot.WriteI32(FullWPGems);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("UpgradeAPKGems", TType.I32, 3));
            oprot.WriteI32(UpgradeAPKGems);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("BindGems", TType.I32, 4));
            oprot.WriteI32(BindGems);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
