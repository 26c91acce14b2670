/*
 * Carries a list of VerifyResult entries as Thrift field 1. Read rebuilds the list by having each
 * new VerifyResult read its own struct from the protocol. Write sends the list with element type
 * Struct only when it is non-null; otherwise it sends an empty struct.
 */
using System.Collections.Generic;
using Thrift.Protocol;

namespace com.lantevan.iap
{
    public class ResponseVerifyIAP : TBase
    {
        public List<VerifyResult> ResultList { get; set; }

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
                if (field.ID == 1 && field.Type == TType.List)
                {
                    // The list is created only when field 1 arrives, so a message without it
                    // leaves ResultList null; a count of 0 gives an empty list.
                    ResultList = new List<VerifyResult>();
                    TList list = iprot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                    {
                        VerifyResult elem = new VerifyResult();
                        elem.Read(iprot);
                        ResultList.Add(elem);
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
            oprot.WriteStructBegin(new TStruct("ResponseVerifyIAP"));
            if (ResultList != null)
            {
                oprot.WriteFieldBegin(new TField("ResultList", TType.List, 1));
                oprot.WriteListBegin(new TList(TType.Struct, ResultList.Count));
                foreach (VerifyResult elem in ResultList)
                {
                    // Every element must be non-null, because its own Write is called to emit its
                    // nested struct, in list order.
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
