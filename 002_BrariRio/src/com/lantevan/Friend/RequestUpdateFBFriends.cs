/*
 * Carries three string lists in Thrift fields 1 to 3. Write sends each non-null list as a typed
 * list of strings, and Read rebuilds each one from its count. The lists are written and read
 * separately, so each keeps the length it was sent with, and their lengths are never compared with
 * each other.
 */
using System.Collections.Generic;
using Thrift.Protocol;

namespace com.lantevan.Friend
{
    public class RequestUpdateFBFriends : TBase
    {
        public List<string> FbIDs { get; set; }
        public List<string> ImageUrls { get; set; }
        public List<string> NickNames { get; set; }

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
                // A list field replaces whatever list the property held before, so a repeated
                // field ID keeps only its last copy; a field with a matching ID but another type
                // is skipped.
                if (field.ID == 1 && field.Type == TType.List)
                {
                    FbIDs = new List<string>();
                    TList list = iprot.ReadListBegin();
                    // The element count comes from the list header: a header of 0 yields an empty
                    // list, which is not the same as the null left when the field is absent.
                    for (int i = 0; i < list.Count; i++)
                    {
                        string elem = iprot.ReadString();
                        FbIDs.Add(elem);
                    }
                    iprot.ReadListEnd();
                }
                else if (field.ID == 2 && field.Type == TType.List)
                {
                    ImageUrls = new List<string>();
                    TList list = iprot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                    {
                        string elem = iprot.ReadString();
                        ImageUrls.Add(elem);
                    }
                    iprot.ReadListEnd();
                }
                else if (field.ID == 3 && field.Type == TType.List)
                {
                    NickNames = new List<string>();
                    TList list = iprot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                    {
                        string elem = iprot.ReadString();
                        NickNames.Add(elem);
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
            oprot.WriteStructBegin(new TStruct("RequestUpdateFBFriends"));
            // A null list is left out of the stream entirely, while an empty one is written with a
            // count of 0, so a reader can tell the two apart.
            if (FbIDs != null)
            {
                oprot.WriteFieldBegin(new TField("FbIDs", TType.List, 1));
                // The header's count is taken from the list before its elements are written: for
                // FbIDs holding 3 strings, the header says 3 and three strings follow.
                oprot.WriteListBegin(new TList(TType.String, FbIDs.Count));
                foreach (string elem in FbIDs)
                {
                    oprot.WriteString(elem);
                }
                oprot.WriteListEnd();
                oprot.WriteFieldEnd();
            }
            if (ImageUrls != null)
            {
                oprot.WriteFieldBegin(new TField("ImageUrls", TType.List, 2));
                oprot.WriteListBegin(new TList(TType.String, ImageUrls.Count));
                foreach (string elem in ImageUrls)
                {
                    oprot.WriteString(elem);
                }
                oprot.WriteListEnd();
                oprot.WriteFieldEnd();
            }
            if (NickNames != null)
            {
                oprot.WriteFieldBegin(new TField("NickNames", TType.List, 3));
                oprot.WriteListBegin(new TList(TType.String, NickNames.Count));
                foreach (string elem in NickNames)
                {
                    oprot.WriteString(elem);
                }
                oprot.WriteListEnd();
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
