/*
 * Stores mission state as a two-level map, in which an outer byte key leads to an inner map from
 * byte keys to MissionItem, plus an unlocked-region integer. Read builds both levels from nested
 * Thrift map headers and hands each item to MissionItem.Read. Write walks the same shape and calls
 * MissionItem.Write, so the nesting must match on both sides.
 */
using System.Collections.Generic;
using Thrift.Protocol;

namespace com.lantevan.mission
{
    public class MissionProInfo : TBase
    {
        public Dictionary<byte, Dictionary<byte, MissionItem>> MissionsData { get; set; }
        public int UnlockRegion { get; set; }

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
                if (field.ID == 1 && field.Type == TType.Map)
                {
                    // Each arrival of field 1 replaces the whole structure, and nothing from a
                    // previous map survives.
                    MissionsData = new Dictionary<byte, Dictionary<byte, MissionItem>>();
                    TMap map = iprot.ReadMapBegin();
                    for (int i = 0; i < map.Count; i++)
                    {
                        // For each outer entry, the key byte comes first, followed by a complete
                        // inner map with its own header and end. For example, an outer count of 2
                        // with inner counts 3 and 0 yields two keys: one holds three items and the
                        // other an empty map.
                        byte key = (byte)iprot.ReadByte();
                        Dictionary<byte, MissionItem> val = new Dictionary<byte, MissionItem>();
                        TMap map1 = iprot.ReadMapBegin();
                        for (int i1 = 0; i1 < map1.Count; i1++)
                        {
                            byte key1 = (byte)iprot.ReadByte();
                            MissionItem val1 = new MissionItem();
                            val1.Read(iprot);
                            // If an inner key repeats, only the last MissionItem read for it is
                            // kept.
                            val[key1] = val1;
                        }
                        iprot.ReadMapEnd();
                        MissionsData[key] = val;
                    }
                    iprot.ReadMapEnd();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    UnlockRegion = iprot.ReadI32();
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
            oprot.WriteStructBegin(new TStruct("MissionProInfo"));
            if (MissionsData != null)
            {
                oprot.WriteFieldBegin(new TField("MissionsData", TType.Map, 1));
                // The outer header declares byte keys with map values, and each inner header
                // declares byte keys with struct values, matching what Read expects.
                oprot.WriteMapBegin(new TMap(TType.Byte, TType.Map, MissionsData.Count));
                foreach (KeyValuePair<byte, Dictionary<byte, MissionItem>> pair in MissionsData)
                {
                    // Byte keys are cast to sbyte for the wire, so key 250 is sent as -6 and reads
                    // back as 250.
                    oprot.WriteByte((sbyte)pair.Key);
                    oprot.WriteMapBegin(new TMap(TType.Byte, TType.Struct, pair.Value.Count));
                    foreach (KeyValuePair<byte, MissionItem> pair1 in pair.Value)
                    {
                        oprot.WriteByte((sbyte)pair1.Key);
                        pair1.Value.Write(oprot);
                    }
                    oprot.WriteMapEnd();
                }
                oprot.WriteMapEnd();
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("UnlockRegion", TType.I32, 2));
            oprot.WriteI32(UnlockRegion);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
