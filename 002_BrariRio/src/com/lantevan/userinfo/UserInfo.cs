/*
 * Describes a full user record as a 20-field Thrift struct, which ResponseUserInit reads as its
 * field 1. It holds identity and profile values, progress counters, a nested UserStatus, and three
 * int-keyed maps of device, gun and achievement entries. Read loops until the stop marker and
 * assigns a field only when its ID and wire type both match, passing nested structs and map values
 * to their own Read. Write emits fields in ID order. Value types are always written; strings, the
 * nested struct and the maps are written only when non-null.
 */
using System.Collections.Generic;
using Thrift.Protocol;
using com.lantevan.device;
using com.lantevan.gun;
using com.lantevan.title;

namespace com.lantevan.userinfo
{
    public class UserInfo : TBase
    {
        public int UserId { get; set; }
        public string NickName { get; set; }
        /// <summary>
        /// Stored unsigned but carried as a signed Thrift byte; Read and Write cast between the
        /// two, so 0 to 255 round-trips.
        /// </summary>
        public byte DefaultImage { get; set; }
        public string ImageUrl { get; set; }
        public int MainWeaponId { get; set; }
        public int SecondaryWeaponId { get; set; }
        /// <summary>
        /// Limited to 0 to 255 by its type, and it travels as a Thrift byte like DefaultImage.
        /// </summary>
        public byte WarPoint { get; set; }
        /// <summary>
        /// Carried as a 16-bit I16, the only field of that width here, so Read accepts it only when
        /// typed I16.
        /// </summary>
        public short Tutorial { get; set; }
        public UserStatus ResourceData { get; set; }
        public byte Level { get; set; }
        public int Exp { get; set; }
        public int CurrLevelGainedExp { get; set; }
        /// <summary>
        /// The only 64-bit field; an I32 arriving under ID 13 would be skipped, not widened.
        /// </summary>
        public long LastLoginDay { get; set; }
        public byte CurrentDay { get; set; }
        public int PayPoint { get; set; }
        public bool HasReceived { get; set; }
        public Dictionary<int, DeviceInformation> Devices { get; set; }
        public Dictionary<int, GunInformation> Guns { get; set; }
        public int WpRefreshTime { get; set; }
        public Dictionary<int, AchievementInfo> AchievementList { get; set; }

        /// <summary>
        /// Each property keeps its previous value when its field is absent or mistyped, so reading
        /// into a reused instance can mix old and new data.
        /// </summary>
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
                    UserId = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.String)
                {
                    NickName = iprot.ReadString();
                }
                else if (field.ID == 3 && field.Type == TType.Byte)
                {
                    // A wire byte of -56 is reinterpreted as 200, the same value Write turned into
                    // -56 with its sbyte cast.
                    DefaultImage = (byte)iprot.ReadByte();
                }
                else if (field.ID == 4 && field.Type == TType.String)
                {
                    ImageUrl = iprot.ReadString();
                }
                else if (field.ID == 5 && field.Type == TType.I32)
                {
                    MainWeaponId = iprot.ReadI32();
                }
                else if (field.ID == 6 && field.Type == TType.I32)
                {
                    SecondaryWeaponId = iprot.ReadI32();
                }
                else if (field.ID == 7 && field.Type == TType.Byte)
                {
                    WarPoint = (byte)iprot.ReadByte();
                }
                else if (field.ID == 8 && field.Type == TType.I16)
                {
                    Tutorial = iprot.ReadI16();
                }
                else if (field.ID == 9 && field.Type == TType.Struct)
                {
                    // A fresh UserStatus is created and given the protocol; its Read must consume
                    // exactly one struct so this loop resumes at the next field header.
                    ResourceData = new UserStatus();
                    ResourceData.Read(iprot);
                }
                else if (field.ID == 10 && field.Type == TType.Byte)
                {
                    Level = (byte)iprot.ReadByte();
                }
                else if (field.ID == 11 && field.Type == TType.I32)
                {
                    Exp = iprot.ReadI32();
                }
                else if (field.ID == 12 && field.Type == TType.I32)
                {
                    CurrLevelGainedExp = iprot.ReadI32();
                }
                else if (field.ID == 13 && field.Type == TType.I64)
                {
                    LastLoginDay = iprot.ReadI64();
                }
                else if (field.ID == 14 && field.Type == TType.Byte)
                {
                    CurrentDay = (byte)iprot.ReadByte();
                }
                else if (field.ID == 15 && field.Type == TType.I32)
                {
                    PayPoint = iprot.ReadI32();
                }
                else if (field.ID == 16 && field.Type == TType.Bool)
                {
                    HasReceived = iprot.ReadBool();
                }
                else if (field.ID == 17 && field.Type == TType.Map)
                {
                    // Map entries come as a key followed by a value, and the indexer overwrites: a
                    // header count of 3 with keys 5, 5 and 7 yields two entries, with the second
                    // value for 5 winning.
                    Devices = new Dictionary<int, DeviceInformation>();
                    TMap map = iprot.ReadMapBegin();
                    // The loop runs exactly map.Count times, reading an I32 key and then a whole
                    // DeviceInformation struct for each entry.
                    for (int i = 0; i < map.Count; i++)
                    {
                        int key = iprot.ReadI32();
                        DeviceInformation val = new DeviceInformation();
                        val.Read(iprot);
                        Devices[key] = val;
                    }
                    iprot.ReadMapEnd();
                }
                else if (field.ID == 18 && field.Type == TType.Map)
                {
                    // Guns follows the same key-then-struct pattern as Devices and replaces any
                    // previous dictionary rather than adding to it.
                    Guns = new Dictionary<int, GunInformation>();
                    TMap map = iprot.ReadMapBegin();
                    for (int i = 0; i < map.Count; i++)
                    {
                        int key = iprot.ReadI32();
                        GunInformation val = new GunInformation();
                        val.Read(iprot);
                        Guns[key] = val;
                    }
                    iprot.ReadMapEnd();
                }
                else if (field.ID == 19 && field.Type == TType.I32)
                {
                    WpRefreshTime = iprot.ReadI32();
                }
                else if (field.ID == 20 && field.Type == TType.Map)
                {
                    // Each AchievementInfo decodes its own four fields; the int key read just
                    // before it is separate from the Id inside the value, and nothing here checks
                    // that the two agree.
                    AchievementList = new Dictionary<int, AchievementInfo>();
                    TMap map = iprot.ReadMapBegin();
                    for (int i = 0; i < map.Count; i++)
                    {
                        int key = iprot.ReadI32();
                        AchievementInfo val = new AchievementInfo();
                        val.Read(iprot);
                        AchievementList[key] = val;
                    }
                    iprot.ReadMapEnd();
                }
                else
                {
                    // Skipping by type consumes nested containers in full, so an unknown map or
                    // struct field does not throw the loop out of step.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Fields go out in ascending ID order, with value-type fields always written and reference
        /// fields skipped when null.
        /// </summary>
        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("UserInfo"));
            oprot.WriteFieldBegin(new TField("UserId", TType.I32, 1));
            oprot.WriteI32(UserId);
            oprot.WriteFieldEnd();
            if (NickName != null)
            {
                oprot.WriteFieldBegin(new TField("NickName", TType.String, 2));
                oprot.WriteString(NickName);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("DefaultImage", TType.Byte, 3));
            // The sbyte cast reinterprets rather than checks: DefaultImage 200 is written as -56,
            // and Read casts it back to 200.
            oprot.WriteByte((sbyte)DefaultImage);
            oprot.WriteFieldEnd();
            if (ImageUrl != null)
            {
                oprot.WriteFieldBegin(new TField("ImageUrl", TType.String, 4));
                oprot.WriteString(ImageUrl);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("MainWeaponId", TType.I32, 5));
            oprot.WriteI32(MainWeaponId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("SecondaryWeaponId", TType.I32, 6));
            oprot.WriteI32(SecondaryWeaponId);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("WarPoint", TType.Byte, 7));
            oprot.WriteByte((sbyte)WarPoint);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("Tutorial", TType.I16, 8));
            oprot.WriteI16(Tutorial);
            oprot.WriteFieldEnd();
            // When ResourceData is null, field 9 is absent and a reader leaves its own
            // ResourceData as it was, which is null on a fresh instance.
            if (ResourceData != null)
            {
                oprot.WriteFieldBegin(new TField("ResourceData", TType.Struct, 9));
                ResourceData.Write(oprot);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("Level", TType.Byte, 10));
            oprot.WriteByte((sbyte)Level);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("Exp", TType.I32, 11));
            oprot.WriteI32(Exp);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("CurrLevelGainedExp", TType.I32, 12));
            oprot.WriteI32(CurrLevelGainedExp);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("LastLoginDay", TType.I64, 13));
            oprot.WriteI64(LastLoginDay);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("CurrentDay", TType.Byte, 14));
            oprot.WriteByte((sbyte)CurrentDay);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("PayPoint", TType.I32, 15));
            oprot.WriteI32(PayPoint);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("HasReceived", TType.Bool, 16));
            oprot.WriteBool(HasReceived);
            oprot.WriteFieldEnd();
            if (Devices != null)
            {
                oprot.WriteFieldBegin(new TField("Devices", TType.Map, 17));
                // The header declares I32 keys, Struct values and the current count, which must
                // match the number of key and value pairs the loop writes next.
                oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Devices.Count));
                // Entries go out in Dictionary enumeration order, which is not sorted by key; Read
                // does not depend on the order.
                foreach (KeyValuePair<int, DeviceInformation> pair in Devices)
                {
                    oprot.WriteI32(pair.Key);
                    // Each value writes its own complete struct directly after its key, which
                    // matches Read taking a key and then one struct.
                    pair.Value.Write(oprot);
                }
                oprot.WriteMapEnd();
                oprot.WriteFieldEnd();
            }
            if (Guns != null)
            {
                oprot.WriteFieldBegin(new TField("Guns", TType.Map, 18));
                oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Guns.Count));
                foreach (KeyValuePair<int, GunInformation> pair in Guns)
                {
                    oprot.WriteI32(pair.Key);
                    pair.Value.Write(oprot);
                }
                oprot.WriteMapEnd();
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("WpRefreshTime", TType.I32, 19));
            oprot.WriteI32(WpRefreshTime);
            oprot.WriteFieldEnd();
            if (AchievementList != null)
            {
                oprot.WriteFieldBegin(new TField("AchievementList", TType.Map, 20));
                // An empty dictionary still produces a map header with count 0, which Read turns
                // back into an empty, non-null dictionary.
                oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, AchievementList.Count));
                foreach (KeyValuePair<int, AchievementInfo> pair in AchievementList)
                {
                    oprot.WriteI32(pair.Key);
                    pair.Value.Write(oprot);
                }
                oprot.WriteMapEnd();
                oprot.WriteFieldEnd();
            }
            // The stop marker ends the field loop in Read; without it a reader would take the
            // following bytes as another field header.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
