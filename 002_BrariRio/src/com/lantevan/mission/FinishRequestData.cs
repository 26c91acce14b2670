/*
 * Packs battle-result figures into a Thrift struct of four integers, two bytes and an int-to-int
 * map, read field by field and written in id order 1 to 7. The map is the only reference-typed
 * field, so it is the only one Write can leave out. Read rebuilds the map from scratch whenever
 * field 3 arrives.
 */
using System.Collections.Generic;
using Thrift.Protocol;

namespace com.lantevan.mission
{
    public class FinishRequestData : TBase
    {
        public int ZombieKills { get; set; }
        public int ComboCount { get; set; }
        public Dictionary<int, int> DeviceCostList { get; set; }
        public int GainSpecialResource { get; set; }
        public byte HitRate { get; set; }
        public int UltraSkillCount { get; set; }
        public byte CheckSum { get; set; }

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
                    ZombieKills = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    ComboCount = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.Map)
                {
                    // A new dictionary replaces the old one, so entries never merge across
                    // repeated field 3 occurrences.
                    DeviceCostList = new Dictionary<int, int>();
                    TMap map = iprot.ReadMapBegin();
                    // The header count drives the loop, and each entry is read as the key followed
                    // by the value. A count of 0 yields an empty, non-null dictionary.
                    for (int i = 0; i < map.Count; i++)
                    {
                        int key = iprot.ReadI32();
                        int val = iprot.ReadI32();
                        // Indexer assignment keeps the last value for a repeated key. For example,
                        // entries 5→10 then 5→20 leave a single entry 5→20.
                        DeviceCostList[key] = val;
                    }
                    iprot.ReadMapEnd();
                }
                else if (field.ID == 4 && field.Type == TType.I32)
                {
                    GainSpecialResource = iprot.ReadI32();
                }
                else if (field.ID == 5 && field.Type == TType.Byte)
                {
                    // The signed wire byte is reinterpreted as unsigned, so -128 becomes 128.
                    // HitRate and CheckSum both span 0 to 255 after reading.
                    HitRate = (byte)iprot.ReadByte();
                }
                else if (field.ID == 6 && field.Type == TType.I32)
                {
                    UltraSkillCount = iprot.ReadI32();
                }
                else if (field.ID == 7 && field.Type == TType.Byte)
                {
                    CheckSum = (byte)iprot.ReadByte();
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
            oprot.WriteStructBegin(new TStruct("FinishRequestData"));
            oprot.WriteFieldBegin(new TField("ZombieKills", TType.I32, 1));
            oprot.WriteI32(ZombieKills);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("ComboCount", TType.I32, 2));
            oprot.WriteI32(ComboCount);
            oprot.WriteFieldEnd();
            // An empty dictionary is still written as a map with count 0. A null one drops field 3
            // entirely, which leaves DeviceCostList null on a freshly read object.
            if (DeviceCostList != null)
            {
                oprot.WriteFieldBegin(new TField("DeviceCostList", TType.Map, 3));
                oprot.WriteMapBegin(new TMap(TType.I32, TType.I32, DeviceCostList.Count));
                // Entries are written in the dictionary's enumeration order, and their number
                // matches the count in the header. The reader does not depend on that order.
                foreach (KeyValuePair<int, int> pair in DeviceCostList)
                {
                    oprot.WriteI32(pair.Key);
                    oprot.WriteI32(pair.Value);
                }
                oprot.WriteMapEnd();
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("GainSpecialResource", TType.I32, 4));
            oprot.WriteI32(GainSpecialResource);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("HitRate", TType.Byte, 5));
            oprot.WriteByte((sbyte)HitRate);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("UltraSkillCount", TType.I32, 6));
            oprot.WriteI32(UltraSkillCount);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("CheckSum", TType.Byte, 7));
            oprot.WriteByte((sbyte)CheckSum);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
