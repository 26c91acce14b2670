/*
 * Round-trips and dispatches the game's Thrift messages. NewUserInit fills a ResponseUserInit at
 * every depth, with negative counts, a byte of 255, empty and nested collections and false flags.
 * The tests check that MessageFactory's index plus serialized bytes rebuild the message. They also
 * check that MessageCracker dispatch picks the overload of the outer message type, and that a type
 * the factory does not know has index -1. The last two tests use the compact and binary
 * serializers directly: a struct must come back unchanged, and a reader for a different struct
 * must pass over the field ids it lacks.
 */
using System.Collections.Generic;
using BrariRio.Thrift;
using com.lantevan.device;
using com.lantevan.gun;
using com.lantevan.logon;
using com.lantevan.mission;
using com.lantevan.shop;
using com.lantevan.title;
using com.lantevan.userinfo;
using com.lantevan.zenribex;
using Thrift.Protocol;
using Xunit;

namespace Tests
{
    public class ThriftMessageTests
    {
        /// <summary>
        /// Non-default values are mixed with zeros, false flags and an empty list, so a dropped or
        /// misread field changes the result of the strict comparison.
        /// </summary>
        static ResponseUserInit NewUserInit()
        {
            return new ResponseUserInit
            {
                UserInfo = new UserInfo
                {
                    UserId = 42, NickName = "Zed", DefaultImage = 3, ImageUrl = "http://img", MainWeaponId = 101101,
                    SecondaryWeaponId = 102201, WarPoint = 7, Tutorial = 12, Level = 9, Exp = 3400, CurrLevelGainedExp = 150,
                    LastLoginDay = 635000000000000000L, CurrentDay = 4, PayPoint = 2, HasReceived = true, WpRefreshTime = 180,
                    ResourceData = new UserStatus { Coins = 1500, Diamonds = -3 },
                    Guns = new Dictionary<int, GunInformation>
                    {
                        { 101101, new GunInformation { GunId = 101101, ProLevel = new List<byte> { 1, 0, 5, 255, 2 } } },
                        { 102201, new GunInformation { GunId = 102201, ProLevel = new List<byte>() } },
                    },
                    Devices = new Dictionary<int, DeviceInformation>
                    {
                        { 1, new DeviceInformation { Id = 1, Amount = 3, Level = 2, LeftTime = 600 } },
                        { 2, new DeviceInformation { Id = 2, Amount = 0, Level = 5, LeftTime = 0 } },
                    },
                    AchievementList = new Dictionary<int, AchievementInfo>
                    {
                        { 1, new AchievementInfo { Id = 1, StarLevel = 2, CurrValue = 800, HasClaimed = true } },
                        { 2, new AchievementInfo { Id = 2, StarLevel = 0, CurrValue = 5, HasClaimed = false } },
                    },
                },
                MissionInfo = new MissionProInfo
                {
                    UnlockRegion = 11,
                    MissionsData = new Dictionary<byte, Dictionary<byte, MissionItem>>
                    {
                        { 10, new Dictionary<byte, MissionItem> { { 1, new MissionItem { UnlockIndex = 20, HasFinished = true } } } },
                    },
                },
                GiftList = new List<GiftItem> { new GiftItem { Type = CommodityType.Diamond, Amount = 5, SenderName = "Ann", Description = "hi" } },
                DailyTaskList = new List<DailyTask> { new DailyTask { TaskID = 27, CurrentValue = 3, HasClaimed = false } },
                ConfigData = new ConfigFileData { ReviveGems = 5, FullWPGems = 10, UpgradeAPKGems = 30, BindGems = 30 },
            };
        }

        /// <summary>
        /// Records what each overload receives, so the list shows which overload ran and how often.
        /// The ResponseUserInit overload adds the message and its extra argument; the UserInfo
        /// overload adds only the message.
        /// </summary>
        class Recorder : MessageCracker
        {
            public readonly List<object> seen = new List<object>();

            public Recorder() : base(new MessageFactory())
            {
            }

            public override void onMessage(ResponseUserInit msg, object obj)
            {
                seen.Add(msg);
                seen.Add(obj);
            }

            public override void onMessage(UserInfo msg, object obj)
            {
                seen.Add(msg);
            }
        }

        /// <summary>
        /// A subclass of UserStatus that the factory does not know; the test expects -1 for it.
        /// </summary>
        class UnregisteredStatus : UserStatus
        {
        }

        [Fact]
        public void ResponseUserInitComesBackFromTheMessageFactoryWithEveryField()
        {
            MessageFactory factory = new MessageFactory();
            ResponseUserInit init = NewUserInit();

            // getIndex gives the message's type number and serialize gives its bytes; create needs
            // both to rebuild the same type.
            TBase back = factory.create(factory.getIndex(init), factory.serialize(init));

            Assert.IsType<ResponseUserInit>(back);
            // Strict equivalence compares public members recursively and rejects extra ones, so
            // every nested map, list and signed value must come back.
            Assert.Equivalent(init, back, strict: true);
        }

        [Fact]
        public void DispatchReachesTheOverloadOfTheMessageType()
        {
            Recorder cracker = new Recorder();
            ResponseUserInit init = NewUserInit();

            cracker.dispatch(init, "status");

            // Exactly two entries: the UserInfo nested inside the message does not reach its own
            // overload.
            Assert.Equal(new object[] { init, "status" }, cracker.seen);
        }

        [Fact]
        public void GetIndexOfAnUnregisteredTypeIsMinusOne()
        {
            MessageFactory factory = new MessageFactory();

            Assert.Equal(1007, factory.getIndex(new ResponseUserInit()));
            Assert.Equal(-1, factory.getIndex(new UnregisteredStatus()));
        }

        [Fact]
        public void CompactAndBinaryEachRoundTripAStruct()
        {
            // In the compact protocol 300 and 70000 take more than one varint byte and the
            // negative values rely on zigzag encoding, so both encodings are tested on wide and
            // signed integers.
            FinishRequestData data = new FinishRequestData
            {
                ZombieKills = 300, ComboCount = 17, GainSpecialResource = -1, HitRate = 200, UltraSkillCount = 70000, CheckSum = 9,
                DeviceCostList = new Dictionary<int, int> { { 1, 4 }, { 5, -2 } },
            };

            Assert.Equivalent(data, CompactThrift.deserialize<FinishRequestData>(CompactThrift.serialize(data)), strict: true);
            Assert.Equivalent(data, BinThrift.deserialize<FinishRequestData>(BinThrift.serialize(data)), strict: true);
        }

        [Fact]
        public void ReaderSkipsFieldsItDoesNotKnow()
        {
            // Read as a ResponseWithStatus, a ResponseUserInit's UserInfo (id 1), the MissionsData map in its
            // MissionInfo (id 2, read as a UserStatus) and ids 3 to 5 are passed over; UnlockRegion lands in Diamonds.
            ResponseUserInit init = NewUserInit();
            // Every other field of the expected value stays at its default, so strict equivalence
            // also shows nothing from the skipped ids leaked in.
            ResponseWithStatus expected = new ResponseWithStatus { Status = new UserStatus { Diamonds = 11 } };

            Assert.Equivalent(expected, CompactThrift.deserialize<ResponseWithStatus>(CompactThrift.serialize(init)), strict: true);
            Assert.Equivalent(expected, BinThrift.deserialize<ResponseWithStatus>(BinThrift.serialize(init)), strict: true);
        }
    }
}
