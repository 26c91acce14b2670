/*
 * Transfers a gun ID and a list of byte values between this object and a Thrift struct. Read
 * builds the list from a Thrift list header and its element count. Write emits the list only when
 * it is non-null, so a null list matches an absent field.
 */
using System.Collections.Generic;
using Thrift.Protocol;

namespace com.lantevan.gun
{
    public class GunInformation : TBase
    {
        public int GunId { get; set; }
        public List<byte> ProLevel { get; set; }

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
                    GunId = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.List)
                {
                    // A fresh list is made on each occurrence of field 2, so a repeated field
                    // replaces earlier contents instead of extending them; a count of 0 yields an
                    // empty list, not null.
                    ProLevel = new List<byte>();
                    TList list = iprot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Each signed wire byte is cast to byte, so -1 becomes 255.
                        byte elem = (byte)iprot.ReadByte();
                        ProLevel.Add(elem);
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
            oprot.WriteStructBegin(new TStruct("GunInformation"));
            oprot.WriteFieldBegin(new TField("GunId", TType.I32, 1));
            oprot.WriteI32(GunId);
            oprot.WriteFieldEnd();
            // A null ProLevel writes nothing for field 2, while an empty list still writes a list
            // header with count 0.
            if (ProLevel != null)
            {
                oprot.WriteFieldBegin(new TField("ProLevel", TType.List, 2));
                oprot.WriteListBegin(new TList(TType.Byte, ProLevel.Count));
                foreach (byte elem in ProLevel)
                {
                    oprot.WriteByte((sbyte)elem);
                }
                oprot.WriteListEnd();
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
