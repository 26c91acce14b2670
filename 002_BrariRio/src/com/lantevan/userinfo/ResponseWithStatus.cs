/*
 * Pairs a boolean result with an optional nested UserStatus in a Thrift struct. Read stores field
 * 1 as a Bool and builds a new UserStatus for field 2, handing its bytes to that object's Read.
 * Write always writes Result and writes Status only when it is set.
 */
using Thrift.Protocol;

namespace com.lantevan.userinfo
{
    public class ResponseWithStatus : TBase
    {
        public bool Result { get; set; }
        public UserStatus Status { get; set; }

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
                if (field.ID == 1 && field.Type == TType.Bool)
                {
                    Result = iprot.ReadBool();
                }
                else if (field.ID == 2 && field.Type == TType.Struct)
                {
                    // Status stays null after Read unless a struct-typed field 2 arrives, so
                    // callers of a decoded response must allow for null.
                    Status = new UserStatus();
                    Status.Read(iprot);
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
            oprot.WriteStructBegin(new TStruct("ResponseWithStatus"));
            oprot.WriteFieldBegin(new TField("Result", TType.Bool, 1));
            oprot.WriteBool(Result);
            oprot.WriteFieldEnd();
            if (Status != null)
            {
                oprot.WriteFieldBegin(new TField("Status", TType.Struct, 2));
                Status.Write(oprot);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
