/*
 * Gives each Thrift message class a numeric id, and converts message objects to and from bytes
 * using the Thrift compact protocol. The constructor fills one dictionary that maps a full type
 * name to its id. Outgoing messages use getIndex to look up their id and serialize to get their
 * bytes. Incoming data goes to create with an id and bytes: a switch picks the class and the bytes
 * are read into a new instance. The dictionary and the switch are separate lists that must hold
 * the same id-to-class pairs. If a pair exists in only one of them, that message can be sent but
 * not received, or received but not sent.
 */
using BrariRio.ClientAPI;
using System;
using System.Collections.Generic;

namespace com.lantevan.zenribex
{
	/// <summary>
	/// Holds no state except the name-to-id dictionary, which is filled once in the constructor.
	/// After construction, only reads are made from it.
	/// </summary>
	public class MessageFactory : IGameMessageFactory
	{
		/// <summary>
		/// Keys are full type names exactly as GetType().ToString() returns them, namespace
		/// included and case-sensitive (for example "com.lantevan.Friend" with a capital F).
		/// Renaming or moving a message class without updating its key makes getIndex return -1 for
		/// it.
		/// </summary>
		private Dictionary<string,short> indexDict = new Dictionary<string,short>();
		
		/// <summary>
		/// Ids are grouped in blocks by namespace: 1–13 for common, then 100, 200, … up to 1000 for
		/// userinfo, with each block counting up from its base. Dictionary.Add throws
		/// ArgumentException when a key repeats, so registering the same class name twice makes
		/// construction fail. A repeated id is not detected, though. If two names shared an id,
		/// both would report it from getIndex, but create could build only the one class its switch
		/// case names.
		/// </summary>
		public MessageFactory()
		{
			// Each pair here must match a case in create's switch with the same number and class.
			// When adding a message, give it the next free id in its namespace block and add it in
			// both places.
			add(1, "com.lantevan.common.IMMessage");
			add(2, "com.lantevan.common.RequestAssetVersion");
			add(3, "com.lantevan.common.RequestBuyTicket");
			add(4, "com.lantevan.common.RequestFriend");
			add(5, "com.lantevan.common.RequestGetEventState");
			add(6, "com.lantevan.common.RequestSetNotification");
			add(7, "com.lantevan.common.RequestUpdateName");
			add(8, "com.lantevan.common.ResponseEventState");
			add(9, "com.lantevan.common.ResponseFriend");
			add(10, "com.lantevan.common.ResponseStatus");
			add(11, "com.lantevan.common.ServerException");
			add(12, "com.lantevan.common.SocialLike");
			add(13, "com.lantevan.common.SocialLikeResponse");
			add(100, "com.lantevan.device.DeviceInformation");
			add(101, "com.lantevan.device.RequestCancelProduce");
			add(102, "com.lantevan.device.RequestProduceDevice");
			add(103, "com.lantevan.device.RequestSpeedProduce");
			add(104, "com.lantevan.device.RequestUpgradeDevice");
			add(200, "com.lantevan.Friend.FriendInfo");
			add(201, "com.lantevan.Friend.RequestBattleCompanion");
			add(202, "com.lantevan.Friend.RequestUpdateFBFriends");
			add(203, "com.lantevan.Friend.ResponseBattleCompanion");
			add(204, "com.lantevan.Friend.ResponseFriendList");
			add(300, "com.lantevan.gun.GunConfigStruct");
			add(301, "com.lantevan.gun.GunInformation");
			add(302, "com.lantevan.gun.RequestBuyGun");
			add(303, "com.lantevan.gun.RequestEquipGun");
			add(304, "com.lantevan.gun.RequestUpgradeGun");
			add(400, "com.lantevan.iap.RequestVerifyIAP");
			add(401, "com.lantevan.iap.ResponseVerifyIAP");
			add(402, "com.lantevan.iap.VerifyPara");
			add(403, "com.lantevan.iap.VerifyResult");
			add(404, "com.lantevan.iap.VRequestVerifyAmazonIAB");
			add(405, "com.lantevan.iap.VVerifyAmazon");
			add(500, "com.lantevan.logon.Activity");
			add(501, "com.lantevan.logon.BindRequest");
			add(502, "com.lantevan.logon.BindResponse");
			add(503, "com.lantevan.logon.DailyTask");
			add(504, "com.lantevan.logon.DailyTaskUnit");
			add(505, "com.lantevan.logon.LogonRequest");
			add(506, "com.lantevan.logon.LogonResponse");
			add(507, "com.lantevan.logon.RefreshTasks");
			add(508, "com.lantevan.logon.RequestUpdateDailyTaskStatus");
			add(509, "com.lantevan.logon.ResponseOnRefreshTasks");
			add(510, "com.lantevan.logon.ResponseUpdateDailyTaskStatus");
			add(600, "com.lantevan.mission.FinishRequestData");
			add(601, "com.lantevan.mission.FinishResponseData");
			add(602, "com.lantevan.mission.MissionItem");
			add(603, "com.lantevan.mission.MissionProInfo");
			add(604, "com.lantevan.mission.RequestBeginBattle");
			add(605, "com.lantevan.mission.RequestFinishBattle");
			add(606, "com.lantevan.mission.RequestGetMissionData");
			add(607, "com.lantevan.mission.RequestOnRevive");
			add(608, "com.lantevan.mission.RequestUpdateWP");
			add(609, "com.lantevan.mission.ResponseUpdateWP");
			add(610, "com.lantevan.mission.RewardItem");
			add(611, "com.lantevan.mission.RspOnFinishBattle");
			add(700, "com.lantevan.offerwall.ReqCompleteOfferwall");
			add(701, "com.lantevan.offerwall.ReqVideoFinish");
			add(800, "com.lantevan.shop.GiftItem");
			add(801, "com.lantevan.shop.RequestGetTaskReward");
			add(802, "com.lantevan.shop.RequestOnReceiveAllGift");
			add(803, "com.lantevan.shop.RequestOnReceiveGift");
			add(804, "com.lantevan.shop.ResponseGetTaskReward");
			add(805, "com.lantevan.shop.ShopInformation");
			add(900, "com.lantevan.title.AchievementInfo");
			add(901, "com.lantevan.title.RequestClaimAchievement");
			add(1000, "com.lantevan.userinfo.ConfigFileData");
			add(1001, "com.lantevan.userinfo.InfoUserInfoUpdate");
			add(1002, "com.lantevan.userinfo.RequestAdd");
			add(1003, "com.lantevan.userinfo.RequestGetDailyTask");
			add(1004, "com.lantevan.userinfo.RequestInit");
			add(1005, "com.lantevan.userinfo.RequestUpdateTutorial");
			add(1006, "com.lantevan.userinfo.ResponseDailyTask");
			add(1007, "com.lantevan.userinfo.ResponseUserInit");
			add(1008, "com.lantevan.userinfo.ResponseWithStatus");
			add(1009, "com.lantevan.userinfo.UserInfo");
			add(1010, "com.lantevan.userinfo.UserStatus");
			add(1011, "com.lantevan.userinfo.ZWeaponData");
		}
		
		/// <summary>
		/// Takes the id first and the name second, but stores them the other way round. The
		/// dictionary is keyed by class name because lookups go from an object's type to its id.
		/// </summary>
		void add(short index, string messageClass)
		{
			indexDict.Add(messageClass, index);
		}
		
		/// <summary>
		/// Finds the id for an outgoing message by its runtime type. For example, an instance of
		/// com.lantevan.gun.RequestBuyGun gives the string "com.lantevan.gun.RequestBuyGun", which
		/// maps to 302. A null msg throws NullReferenceException on the GetType call.
		/// </summary>
		public short getIndex(Thrift.Protocol.TBase msg)
		{
			// Type.ToString gives the namespace-qualified name. For a nested class it writes
			// "Outer+Inner", so only names written exactly as registered will match.
			String c = msg.GetType().ToString();
			if(indexDict.ContainsKey(c)){
				return indexDict[c];
			}
			
			// -1 is the only result that is not a registered id. Callers must check for it before
			// sending, because create falls to its default case for -1 and returns null.
			return -1;
		}

		/// <summary>
		/// Writes just the message's own fields; the id from getIndex is not included in these
		/// bytes. A new stream and protocol are created on each call, so nothing is shared between
		/// calls.
		/// </summary>
		public byte[] serialize(Thrift.Protocol.TBase msg)
		{
			System.IO.MemoryStream mem = new System.IO.MemoryStream();
			// The same stream is given as both input and output because the transport constructor
			// takes both; only writing happens here. This must stay the compact protocol, because
			// create reads with TCompactProtocol. Changing one side alone would make the bytes
			// unreadable on the other.
			Thrift.Protocol.TProtocol oprot = new Thrift.Protocol.TCompactProtocol(new Thrift.Transport.TStreamTransport(mem,mem));
			msg.Write(oprot);
			// ToArray copies everything written to the stream, whatever the current position is,
			// so the returned array holds the whole encoded message.
			return mem.ToArray();
		}

		/// <summary>
		/// Does the reverse of getIndex plus serialize. For example, create(302, bytes) builds a
		/// RequestBuyGun and fills its fields from bytes. The index is an int while getIndex
		/// returns a short; every id in use fits in a short. A null data throws from the
		/// MemoryStream constructor before the switch is reached.
		/// </summary>
		public Thrift.Protocol.TBase create(int index, byte[] data)
		{
			Thrift.Protocol.TBase msg = null;

			// The reader is set up before the id is checked. For an unknown id, it is built but
			// never used.
			System.IO.MemoryStream memI = new System.IO.MemoryStream(data);
			Thrift.Protocol.TProtocol iprot = new Thrift.Protocol.TCompactProtocol(new Thrift.Transport.TStreamTransport(memI,memI));

			// Each case must mirror one add call in the constructor. The switch only creates an
			// empty instance; the fields are filled after it by Read.
			switch(index)
			{
				case 1: 
					msg = new com.lantevan.common.IMMessage(); 
					break;
				case 2: 
					msg = new com.lantevan.common.RequestAssetVersion(); 
					break;
				case 3: 
					msg = new com.lantevan.common.RequestBuyTicket(); 
					break;
				case 4: 
					msg = new com.lantevan.common.RequestFriend(); 
					break;
				case 5: 
					msg = new com.lantevan.common.RequestGetEventState(); 
					break;
				case 6: 
					msg = new com.lantevan.common.RequestSetNotification(); 
					break;
				case 7: 
					msg = new com.lantevan.common.RequestUpdateName(); 
					break;
				case 8: 
					msg = new com.lantevan.common.ResponseEventState(); 
					break;
				case 9: 
					msg = new com.lantevan.common.ResponseFriend(); 
					break;
				case 10: 
					msg = new com.lantevan.common.ResponseStatus(); 
					break;
				case 11: 
					msg = new com.lantevan.common.ServerException(); 
					break;
				case 12: 
					msg = new com.lantevan.common.SocialLike(); 
					break;
				case 13: 
					msg = new com.lantevan.common.SocialLikeResponse(); 
					break;
				case 100: 
					msg = new com.lantevan.device.DeviceInformation(); 
					break;
				case 101: 
					msg = new com.lantevan.device.RequestCancelProduce(); 
					break;
				case 102: 
					msg = new com.lantevan.device.RequestProduceDevice(); 
					break;
				case 103: 
					msg = new com.lantevan.device.RequestSpeedProduce(); 
					break;
				case 104: 
					msg = new com.lantevan.device.RequestUpgradeDevice(); 
					break;
				case 200: 
					msg = new com.lantevan.Friend.FriendInfo(); 
					break;
				case 201: 
					msg = new com.lantevan.Friend.RequestBattleCompanion(); 
					break;
				case 202: 
					msg = new com.lantevan.Friend.RequestUpdateFBFriends(); 
					break;
				case 203: 
					msg = new com.lantevan.Friend.ResponseBattleCompanion(); 
					break;
				case 204: 
					msg = new com.lantevan.Friend.ResponseFriendList(); 
					break;
				case 300: 
					msg = new com.lantevan.gun.GunConfigStruct(); 
					break;
				case 301: 
					msg = new com.lantevan.gun.GunInformation(); 
					break;
				case 302: 
					msg = new com.lantevan.gun.RequestBuyGun(); 
					break;
				case 303: 
					msg = new com.lantevan.gun.RequestEquipGun(); 
					break;
				case 304: 
					msg = new com.lantevan.gun.RequestUpgradeGun(); 
					break;
				case 400: 
					msg = new com.lantevan.iap.RequestVerifyIAP(); 
					break;
				case 401: 
					msg = new com.lantevan.iap.ResponseVerifyIAP(); 
					break;
				case 402: 
					msg = new com.lantevan.iap.VerifyPara(); 
					break;
				case 403: 
					msg = new com.lantevan.iap.VerifyResult(); 
					break;
				case 404: 
					msg = new com.lantevan.iap.VRequestVerifyAmazonIAB(); 
					break;
				case 405: 
					msg = new com.lantevan.iap.VVerifyAmazon(); 
					break;
				case 500: 
					msg = new com.lantevan.logon.Activity(); 
					break;
				case 501: 
					msg = new com.lantevan.logon.BindRequest(); 
					break;
				case 502: 
					msg = new com.lantevan.logon.BindResponse(); 
					break;
				case 503: 
					msg = new com.lantevan.logon.DailyTask(); 
					break;
				case 504: 
					msg = new com.lantevan.logon.DailyTaskUnit(); 
					break;
				case 505: 
					msg = new com.lantevan.logon.LogonRequest(); 
					break;
				case 506: 
					msg = new com.lantevan.logon.LogonResponse(); 
					break;
				case 507: 
					msg = new com.lantevan.logon.RefreshTasks(); 
					break;
				case 508: 
					msg = new com.lantevan.logon.RequestUpdateDailyTaskStatus(); 
					break;
				case 509: 
					msg = new com.lantevan.logon.ResponseOnRefreshTasks(); 
					break;
				case 510: 
					msg = new com.lantevan.logon.ResponseUpdateDailyTaskStatus(); 
					break;
				case 600: 
					msg = new com.lantevan.mission.FinishRequestData(); 
					break;
				case 601: 
					msg = new com.lantevan.mission.FinishResponseData(); 
					break;
				case 602: 
					msg = new com.lantevan.mission.MissionItem(); 
					break;
				case 603: 
					msg = new com.lantevan.mission.MissionProInfo(); 
					break;
				case 604: 
					msg = new com.lantevan.mission.RequestBeginBattle(); 
					break;
				case 605: 
					msg = new com.lantevan.mission.RequestFinishBattle(); 
					break;
				case 606: 
					msg = new com.lantevan.mission.RequestGetMissionData(); 
					break;
				case 607: 
					msg = new com.lantevan.mission.RequestOnRevive(); 
					break;
				case 608: 
					msg = new com.lantevan.mission.RequestUpdateWP(); 
					break;
				case 609: 
					msg = new com.lantevan.mission.ResponseUpdateWP(); 
					break;
				case 610: 
					msg = new com.lantevan.mission.RewardItem(); 
					break;
				case 611: 
					msg = new com.lantevan.mission.RspOnFinishBattle(); 
					break;
				case 700: 
					msg = new com.lantevan.offerwall.ReqCompleteOfferwall(); 
					break;
				case 701: 
					msg = new com.lantevan.offerwall.ReqVideoFinish(); 
					break;
				case 800: 
					msg = new com.lantevan.shop.GiftItem(); 
					break;
				case 801: 
					msg = new com.lantevan.shop.RequestGetTaskReward(); 
					break;
				case 802: 
					msg = new com.lantevan.shop.RequestOnReceiveAllGift(); 
					break;
				case 803: 
					msg = new com.lantevan.shop.RequestOnReceiveGift(); 
					break;
				case 804: 
					msg = new com.lantevan.shop.ResponseGetTaskReward(); 
					break;
				case 805: 
					msg = new com.lantevan.shop.ShopInformation(); 
					break;
				case 900: 
					msg = new com.lantevan.title.AchievementInfo(); 
					break;
				case 901: 
					msg = new com.lantevan.title.RequestClaimAchievement(); 
					break;
				case 1000: 
					msg = new com.lantevan.userinfo.ConfigFileData(); 
					break;
				case 1001: 
					msg = new com.lantevan.userinfo.InfoUserInfoUpdate(); 
					break;
				case 1002: 
					msg = new com.lantevan.userinfo.RequestAdd(); 
					break;
				case 1003: 
					msg = new com.lantevan.userinfo.RequestGetDailyTask(); 
					break;
				case 1004: 
					msg = new com.lantevan.userinfo.RequestInit(); 
					break;
				case 1005: 
					msg = new com.lantevan.userinfo.RequestUpdateTutorial(); 
					break;
				case 1006: 
					msg = new com.lantevan.userinfo.ResponseDailyTask(); 
					break;
				case 1007: 
					msg = new com.lantevan.userinfo.ResponseUserInit(); 
					break;
				case 1008: 
					msg = new com.lantevan.userinfo.ResponseWithStatus(); 
					break;
				case 1009: 
					msg = new com.lantevan.userinfo.UserInfo(); 
					break;
				case 1010: 
					msg = new com.lantevan.userinfo.UserStatus(); 
					break;
				case 1011: 
					msg = new com.lantevan.userinfo.ZWeaponData(); 
					break;
				// Any unregistered number, including the -1 from getIndex, lands here and returns
				// null without reading data.
				default: 
					msg = null; 
					break;
			}

			// Read consumes fields from the start of data. Any exception it throws for malformed
			// or truncated bytes is not caught here and passes to the caller. Bytes left after the
			// message are not checked.
			if(msg != null) {
				msg.Read(iprot);
			}
			// Returns either a filled message whose concrete type matches the switch case, or null
			// for an unknown id. Callers need to check for null and cast to the expected class.
			return msg;
		}
	}
}
