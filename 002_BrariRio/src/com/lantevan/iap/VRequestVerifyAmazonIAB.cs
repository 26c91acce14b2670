/*
 * Sends a user ID as i32 field 1 and a list of VVerifyAmazon entries as field 2 of a Thrift
 * struct. Reading and writing of the list are handed off element by element to VVerifyAmazon,
 * which shares the protocol and must consume exactly its own nested struct. Unlike
 * RequestVerifyIAP, it has no billing type or purchase flag.
 */
using System.Collections.Generic;
using Thrift.Protocol;

namespace com.lantevan.iap
{
    public class VRequestVerifyAmazonIAB : TBase
    {
        public int Uid { get; set; }
        public List<VVerifyAmazon> ParaList { get; set; }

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
                else if (field.ID == 2 && field.Type == TType.List)
                {
                    // A new list replaces any earlier one each time field 2 is read, and a count
                    // of 0 leaves an empty list.
                    ParaList = new List<VVerifyAmazon>();
                    TList list = iprot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                    {
                        VVerifyAmazon elem = new VVerifyAmazon();
                        elem.Read(iprot);
                        ParaList.Add(elem);
                    }
                    iprot.ReadListEnd();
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
            oprot.WriteStructBegin(new TStruct("VRequestVerifyAmazonIAB"));
            oprot.WriteFieldBegin(new TField("Uid", TType.I32, 1));
            oprot.WriteI32(Uid);
            oprot.WriteFieldEnd();
            // A null list is left out, while an empty one is sent as a list header with count 0
            // and element type Struct.
            if (ParaList != null)
            {
                oprot.WriteFieldBegin(new TField("ParaList", TType.List, 2));
                oprot.WriteListBegin(new TList(TType.Struct, ParaList.Count));
                foreach (VVerifyAmazon elem in ParaList)
                {
                    elem.Write(oprot);
                }
                oprot.WriteListEnd();
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
