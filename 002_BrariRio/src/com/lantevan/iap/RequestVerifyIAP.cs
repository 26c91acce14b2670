/*
 * Serializes a user ID, a list of VerifyPara entries, a BillingType enum value and a bool named
 * IsBuy as Thrift fields 1 to 4. Read fills the list by creating one VerifyPara per element and
 * letting it read itself from the same protocol. Write mirrors this by handing each element to
 * VerifyPara.Write. The list is the only field that is left out, and only when it is null.
 */
using System.Collections.Generic;
using Thrift.Protocol;

namespace com.lantevan.iap
{
    public class RequestVerifyIAP : TBase
    {
        public int Uid { get; set; }
        public List<VerifyPara> ParaList { get; set; }
        public BillingType BillingType { get; set; }
        public bool IsBuy { get; set; }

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
                    // Each occurrence of field 2 starts a new list, so a repeated field replaces
                    // the earlier one; a count of 0 gives an empty list.
                    ParaList = new List<VerifyPara>();
                    TList list = iprot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Elements are read in place from the shared stream, so each
                        // VerifyPara.Read must consume exactly its own struct for the next element
                        // to line up.
                        VerifyPara elem = new VerifyPara();
                        elem.Read(iprot);
                        ParaList.Add(elem);
                    }
                    iprot.ReadListEnd();
                }
                else if (field.ID == 3 && field.Type == TType.I32)
                {
                    // The integer is cast to the enum without a range check, so a number outside
                    // the defined members is kept as it is.
                    BillingType = (BillingType)iprot.ReadI32();
                }
                else if (field.ID == 4 && field.Type == TType.Bool)
                {
                    IsBuy = iprot.ReadBool();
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
            oprot.WriteStructBegin(new TStruct("RequestVerifyIAP"));
            oprot.WriteFieldBegin(new TField("Uid", TType.I32, 1));
            oprot.WriteI32(Uid);
            oprot.WriteFieldEnd();
            if (ParaList != null)
            {
                oprot.WriteFieldBegin(new TField("ParaList", TType.List, 2));
                oprot.WriteListBegin(new TList(TType.Struct, ParaList.Count));
                foreach (VerifyPara elem in ParaList)
                {
                    // Every element must be non-null, because Write is called on each one to
                    // produce its nested struct.
                    elem.Write(oprot);
                }
                oprot.WriteListEnd();
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("BillingType", TType.I32, 3));
            oprot.WriteI32((int)BillingType);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("IsBuy", TType.Bool, 4));
            oprot.WriteBool(IsBuy);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
