/*
 * Aggregates a user record, a mission record, a gift list, a daily task list and gem configuration
 * into one Thrift struct. Read dispatches on field ID and type. For each match it builds a fresh
 * nested object or list and lets that object's own Read consume its bytes. Write mirrors this and
 * writes each part only when it is non-null. Each nested Read and Write must consume or produce
 * exactly one struct so the outer loop stays aligned.
 */
using System.Collections.Generic;
using Thrift.Protocol;
using com.lantevan.logon;
using com.lantevan.mission;
using com.lantevan.shop;

namespace com.lantevan.userinfo
{
    public class ResponseUserInit : TBase
    {
        public UserInfo UserInfo { get; set; }
        public MissionProInfo MissionInfo { get; set; }
        public List<GiftItem> GiftList { get; set; }
        public List<DailyTask> DailyTaskList { get; set; }
        public ConfigFileData ConfigData { get; set; }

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
                if (field.ID == 1 && field.Type == TType.Struct)
                {
                    // A new instance is made on every match, so a repeated field 1 replaces the
                    // earlier UserInfo instead of merging into it.
                    UserInfo = new UserInfo();
                    UserInfo.Read(iprot);
                }
                else if (field.ID == 2 && field.Type == TType.Struct)
                {
                    MissionInfo = new MissionProInfo();
                    MissionInfo.Read(iprot);
                }
                else if (field.ID == 3 && field.Type == TType.List)
                {
                    // The list is rebuilt from scratch and its length comes from the list header,
                    // so a header count of 0 gives an empty, non-null list.
                    GiftList = new List<GiftItem>();
                    TList list = iprot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Elements arrive back to back after the header, so each GiftItem.Read
                        // must end exactly where the next element starts.
                        GiftItem elem = new GiftItem();
                        elem.Read(iprot);
                        GiftList.Add(elem);
                    }
                    iprot.ReadListEnd();
                }
                else if (field.ID == 4 && field.Type == TType.List)
                {
                    DailyTaskList = new List<DailyTask>();
                    TList list = iprot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                    {
                        DailyTask elem = new DailyTask();
                        elem.Read(iprot);
                        DailyTaskList.Add(elem);
                    }
                    iprot.ReadListEnd();
                }
                else if (field.ID == 5 && field.Type == TType.Struct)
                {
                    ConfigData = new ConfigFileData();
                    ConfigData.Read(iprot);
                }
                else
                {
                    // Unmatched fields, including list fields sent with another wire type, are
                    // skipped whole so the next ReadFieldBegin lands on a header.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ResponseUserInit"));
            if (UserInfo != null)
            {
                oprot.WriteFieldBegin(new TField("UserInfo", TType.Struct, 1));
                UserInfo.Write(oprot);
                oprot.WriteFieldEnd();
            }
            if (MissionInfo != null)
            {
                oprot.WriteFieldBegin(new TField("MissionInfo", TType.Struct, 2));
                MissionInfo.Write(oprot);
                oprot.WriteFieldEnd();
            }
            // A null list is left out, while an empty list is written with count 0; on reading,
            // these come back as a null list and an empty list.
            if (GiftList != null)
            {
                oprot.WriteFieldBegin(new TField("GiftList", TType.List, 3));
                // The header records element type Struct and the current count, which must equal
                // the number of elements the loop then writes.
                oprot.WriteListBegin(new TList(TType.Struct, GiftList.Count));
                foreach (GiftItem elem in GiftList)
                {
                    elem.Write(oprot);
                }
                oprot.WriteListEnd();
                oprot.WriteFieldEnd();
            }
            if (DailyTaskList != null)
            {
                oprot.WriteFieldBegin(new TField("DailyTaskList", TType.List, 4));
                oprot.WriteListBegin(new TList(TType.Struct, DailyTaskList.Count));
                foreach (DailyTask elem in DailyTaskList)
                {
                    elem.Write(oprot);
                }
                oprot.WriteListEnd();
                oprot.WriteFieldEnd();
            }
            if (ConfigData != null)
            {
                oprot.WriteFieldBegin(new TField("ConfigData", TType.Struct, 5));
                ConfigData.Write(oprot);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
