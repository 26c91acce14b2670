// Stands in for the game server's player records: ids, bound accounts, gifts, daily tasks, missions and purchase checks.
using System;
using System.Collections.Generic;
using System.IO;
using com.lantevan.common;
using com.lantevan.gun;
using com.lantevan.iap;
using com.lantevan.logon;
using com.lantevan.mission;
using com.lantevan.shop;
using com.lantevan.userinfo;
using Thrift.Protocol;

namespace GameServer
{
    /// <summary>
    /// Players and bound accounts are kept in a small file (lines "player guid uid" and "bind
    /// account guid", tab-separated) so a returning player keeps his id; the rest is in memory.
    /// </summary>
    public class Players
    {
        readonly string file;
        readonly Dictionary<string, int> uidByGuid = new Dictionary<string, int>();
        readonly Dictionary<string, string> guidByAccount = new Dictionary<string, string>();
        readonly Dictionary<int, HashSet<string>> claimedGifts = new Dictionary<int, HashSet<string>>();
        readonly Dictionary<string, int> dailyTasks = new Dictionary<string, int>();
        readonly Dictionary<int, HashSet<int>> wonTasks = new Dictionary<int, HashSet<int>>();
        readonly HashSet<string> consumedOrders = new HashSet<string>();
        static readonly HashSet<string> paidOrders = new HashSet<string>();
        readonly Dictionary<int, bool> notifications = new Dictionary<int, bool>();
        readonly Dictionary<int, HashSet<int>> boughtGuns = new Dictionary<int, HashSet<int>>();

        public Players(string file)
        {
            this.file = file;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            if (!File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] cols = line.Split('\t');
                if (cols[0] == "player")
                {
                    uidByGuid[cols[1]] = int.Parse(cols[2]);
                }
                else if (cols[0] == "bind")
                {
                    guidByAccount[cols[1]] = cols[2];
                }
            }
        }

        /// <summary>
        /// The reply whose type the caller's callback in NetworkCenter reads. sessionUid is the
        /// user id of the frame header (set by the client after logon).
        /// </summary>
        public TBase Handle(TBase request, int sessionUid)
        {
            lock (this)
            {
                switch (request)
                {
                    case LogonRequest r:
                        return new LogonResponse { Uid = UidOf(r.Guid), NeedUpdate = WebServices.IsOlder(r.Version) };
                    case BindRequest r:
                        return Bind(r);
                    case SocialLike r:
                        return new SocialLikeResponse { Url = "http://server.example/social/" + r.Type };
                    case RequestSetNotification r:
                        notifications[r.Uid] = r.Open;
                        return new ResponseStatus { RetCode = 0 };
                    case RequestBuyGun r:
                        SetOf(boughtGuns, r.UserId).Add(r.GunId);
                        return new ResponseStatus { RetCode = 0 };
                    case RequestGetEventState:
                        // No sale runs and no gift is ever sent to a player here.
                        return new ResponseEventState { GemsDiscount = false, GiftCount = 0 };
                    case RequestOnReceiveGift r:
                        return new ResponseStatus { RetCode = SetOf(claimedGifts, r.UserId).Add(r.GiftId ?? "") ? 0 : 1 };
                    case RequestUpdateDailyTaskStatus r:
                        string task = DateTime.UtcNow.ToString("yyyyMMdd") + "/" + sessionUid + "/" + r.TaskID;
                        dailyTasks.TryGetValue(task, out int value);
                        dailyTasks[task] = value + r.IncValue;
                        return new ResponseUpdateDailyTaskStatus { TaskID = r.TaskID, CurrValue = value + r.IncValue };
                    case RequestFinishBattle r:
                        // A win counts only with the game's checksum: kills, combo, hit rate and
                        // ultra skills summed, modulo 256.
                        FinishRequestData d = r.FinishData ?? new FinishRequestData();
                        if (r.IsSuccess && d.CheckSum == (d.ZombieKills + d.ComboCount + d.HitRate + d.UltraSkillCount) % 256)
                        {
                            SetOf(wonTasks, r.UserId).Add(r.TaskId);
                        }
                        return new ResponseStatus { RetCode = 0 };
                    case RequestGetMissionData r:
                        return Missions(SetOf(wonTasks, r.UserId));
                    case RequestBeginBattle:
                        return new ResponseUpdateWP();
                    case RequestUpdateWP r:
                        return new ResponseWithStatus { Result = uidByGuid.ContainsValue(r.UserId) };
                    case RequestVerifyIAP r:
                        return Verify((r.ParaList ?? new List<VerifyPara>()).ConvertAll(p => p.OrderId), r.IsBuy);
                    case VRequestVerifyAmazonIAB r:
                        return Verify((r.ParaList ?? new List<VVerifyAmazon>()).ConvertAll(p => p.ReceiptId), false);
                    default:
                        return new ResponseStatus { RetCode = 0 };
                }
            }
        }

        /// <summary>The push-notification setting a player sent last, or null if he never sent one.</summary>
        public bool? NotificationOf(int uid)
        {
            lock (this)
            {
                return notifications.TryGetValue(uid, out bool open) ? open : null;
            }
        }

        /// <summary>Whether the player has won the task (RequestFinishBattle).</summary>
        public bool HasWon(int uid, int taskId)
        {
            lock (this)
            {
                return SetOf(wonTasks, uid).Contains(taskId);
            }
        }

        /// <summary>Whether the player has bought the gun (RequestBuyGun).</summary>
        public bool HasBought(int uid, int gunId)
        {
            lock (this)
            {
                return SetOf(boughtGuns, uid).Contains(gunId);
            }
        }

        /// <summary>
        /// Billing's side, reachable only from code in this process: a test that answered the
        /// phone's billing as paid tells the server the order is paid. No request sets it.
        /// </summary>
        public static void MarkPaid(string orderId)
        {
            lock (paidOrders)
            {
                paidOrders.Add(orderId);
            }
        }

        /// <summary>
        /// An order is Invalid unless MarkPaid named it; a paid one is Valid until its consume
        /// (isBuy false) has been verified once, and AlreadyUsed after that.
        /// </summary>
        ResponseVerifyIAP Verify(List<string> orderIds, bool isBuy)
        {
            return new ResponseVerifyIAP { ResultList = orderIds.ConvertAll(id =>
            {
                IAPResult result = IAPResult.Invalid;
                lock (paidOrders)
                {
                    if (id != null && paidOrders.Contains(id))
                    {
                        result = consumedOrders.Contains(id) ? IAPResult.AlreadyUsed : IAPResult.Valid;
                    }
                }
                if (result == IAPResult.Valid && !isBuy)
                {
                    consumedOrders.Add(id);
                }
                return new VerifyResult { OrderId = id, Result = result };
            }) };
        }

        int UidOf(string guid)
        {
            guid = guid ?? "";
            if (!uidByGuid.TryGetValue(guid, out int uid))
            {
                uid = uidByGuid.Count + 1;
                uidByGuid[guid] = uid;
                File.AppendAllText(file, "player\t" + guid + "\t" + uid + "\n");
            }
            return uid;
        }

        /// <summary>
        /// An account already bound answers with its player; otherwise it is bound to the asking
        /// player, and FirstBind tells whether it is his first bound account.
        /// </summary>
        BindResponse Bind(BindRequest r)
        {
            string account = r.BindType + ":" + r.BindId;
            bool first = false;
            if (!guidByAccount.TryGetValue(account, out string guid))
            {
                guid = r.Guid ?? "";
                first = !guidByAccount.ContainsValue(guid);
                guidByAccount[account] = guid;
                File.AppendAllText(file, "bind\t" + account + "\t" + guid + "\n");
            }
            return new BindResponse { FirstBind = first, Guid = guid, Uid = UidOf(guid) };
        }

        /// <summary>
        /// Mission ids are region * 10000 + series * 100 + index: each won series unlocks the index
        /// after its highest win, and a won boss finishes its region and unlocks the next (up to 14).
        /// </summary>
        static MissionProInfo Missions(HashSet<int> won)
        {
            MissionProInfo info = new MissionProInfo();
            info.MissionsData = new Dictionary<byte, Dictionary<byte, MissionItem>>();
            info.UnlockRegion = 10;
            foreach (int taskId in won)
            {
                byte region = (byte)(taskId / 10000);
                byte series = (byte)(taskId / 100 % 100);
                if (!info.MissionsData.TryGetValue(region, out Dictionary<byte, MissionItem> bySeries))
                {
                    info.MissionsData[region] = bySeries = new Dictionary<byte, MissionItem>();
                }
                if (!bySeries.TryGetValue(series, out MissionItem item))
                {
                    bySeries[series] = item = new MissionItem { UnlockIndex = 1 };
                }
                item.UnlockIndex = Math.Max(item.UnlockIndex, taskId % 100 + 1);
                if (series == (byte)MissionSeriesType.Boss_Mission)
                {
                    item.HasFinished = true;
                    info.UnlockRegion = Math.Max(info.UnlockRegion, Math.Min(region + 1, 14));
                }
            }
            return info;
        }

        static HashSet<T> SetOf<T>(Dictionary<int, HashSet<T>> sets, int uid)
        {
            if (!sets.TryGetValue(uid, out HashSet<T> set))
            {
                sets[uid] = set = new HashSet<T>();
            }
            return set;
        }
    }
}
