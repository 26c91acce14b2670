/*
 * A Thrift struct with one field: field 1, a map from string keys to AssetBean structs. Read
 * builds a new dictionary whenever field 1 appears. It reads each entry as a string key followed
 * by a nested AssetBean, so a repeated key keeps its last value. Other fields are skipped. Write
 * leaves the whole field out when AssetMap is null, so reading that back yields a null AssetMap
 * rather than an empty one.
 */
using System.Collections.Generic;
using Thrift.Protocol;

namespace Lantevan.common
{
    public class AssetVersionInfo : TBase
    {
        public Dictionary<string, AssetBean> AssetMap { get; set; }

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
                    AssetMap = new Dictionary<string, AssetBean>();
                    TMap map = iprot.ReadMapBegin();
                    // The entry count comes from the map header the sender wrote.
                    for (int i = 0; i < map.Count; i++)
                    {
                        string key = iprot.ReadString();
                        AssetBean val = new AssetBean();
                        val.Read(iprot);
                        AssetMap[key] = val;
                    }
                    iprot.ReadMapEnd();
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
            oprot.WriteStructBegin(new TStruct("AssetVersionInfo"));
            if (AssetMap != null)
            {
                oprot.WriteFieldBegin(new TField("AssetMap", TType.Map, 1));
                // The header declares the key type, value type and entry count, and the entries
                // written below must match it.
                oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, AssetMap.Count));
                foreach (KeyValuePair<string, AssetBean> pair in AssetMap)
                {
                    oprot.WriteString(pair.Key);
                    pair.Value.Write(oprot);
                }
                oprot.WriteMapEnd();
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
