/*
 * Routes a received Thrift message to a typed handler. dispatch asks the injected factory for the
 * message's integer index, switches on it, and downcasts the TBase to the concrete class for that
 * index. It then calls the onMessage overload taking that class. Every overload here is an empty
 * virtual method, so a subclass overrides only the types it cares about and the rest are
 * swallowed. Each namespace gets its own hundreds block of indices: common from 1, then device
 * from 100, up to userinfo from 1000. The factory's numbering must match this switch exactly.
 */
using Thrift.Protocol;
using BrariRio.ClientAPI;

namespace com.lantevan.zenribex{
    /// <summary>
    /// Message公共处理接口
    /// 用户通过实现此接口的公共方法来处理自己需要处理的消息
    /// </summary>
    public class MessageCracker : IGameMessageCracker
    {
        /// <summary>
        /// This factory is the class's only state and the sole source of each message's index. It
        /// is set once by the constructor and only read afterwards, so dispatch is only as correct
        /// as the factory's numbering.
        /// </summary>
        private IGameMessageFactory msgFactory;

        /// <summary>
        /// Stores the factory that the switch below relies on. A null factory is stored as is, and
        /// the first dispatch then throws NullReferenceException at getIndex.
        /// </summary>
        public MessageCracker (IGameMessageFactory factory)
        {
            msgFactory = factory;
        }
		#region IGameMessageCracker implementation
		/// <summary>
		/// Entry point for a decoded message. obj is never inspected here; it is passed unchanged
		/// to whichever handler runs, so overrides receive the caller's context as-is. Nothing is
		/// returned, and the caller cannot tell whether any case matched.
		/// </summary>
		public void dispatch (TBase msg, object obj)
		{
			// The index alone picks the case, and the message's runtime type is not checked first.
			// If the factory returns 302 for an object that is not a RequestBuyGun, the cast in
			// that case throws InvalidCastException instead of falling through to default.
			int index = msgFactory.getIndex(msg);
			// Each case casts to a typed local before calling onMessage because overload
			// resolution uses the compile-time type, and no overload accepts a plain TBase. The
			// call is still virtual, so a subclass's override of the chosen overload is what
			// actually runs.
			switch( index ){
				// Codes 1 to 13 cover the com.lantevan.common types, numbered consecutively in the
				// order listed, from IMMessage at 1 to SocialLikeResponse at 13.
				case 1:
					com.lantevan.common.IMMessage common_IMMessage = (com.lantevan.common.IMMessage) msg;
					onMessage(common_IMMessage, obj);
					break;
				case 2:
					com.lantevan.common.RequestAssetVersion common_RequestAssetVersion = (com.lantevan.common.RequestAssetVersion) msg;
					onMessage(common_RequestAssetVersion, obj);
					break;
				case 3:
					com.lantevan.common.RequestBuyTicket common_RequestBuyTicket = (com.lantevan.common.RequestBuyTicket) msg;
					onMessage(common_RequestBuyTicket, obj);
					break;
				case 4:
					com.lantevan.common.RequestFriend common_RequestFriend = (com.lantevan.common.RequestFriend) msg;
					onMessage(common_RequestFriend, obj);
					break;
				case 5:
					com.lantevan.common.RequestGetEventState common_RequestGetEventState = (com.lantevan.common.RequestGetEventState) msg;
					onMessage(common_RequestGetEventState, obj);
					break;
				case 6:
					com.lantevan.common.RequestSetNotification common_RequestSetNotification = (com.lantevan.common.RequestSetNotification) msg;
					onMessage(common_RequestSetNotification, obj);
					break;
				case 7:
					com.lantevan.common.RequestUpdateName common_RequestUpdateName = (com.lantevan.common.RequestUpdateName) msg;
					onMessage(common_RequestUpdateName, obj);
					break;
				case 8:
					com.lantevan.common.ResponseEventState common_ResponseEventState = (com.lantevan.common.ResponseEventState) msg;
					onMessage(common_ResponseEventState, obj);
					break;
				case 9:
					com.lantevan.common.ResponseFriend common_ResponseFriend = (com.lantevan.common.ResponseFriend) msg;
					onMessage(common_ResponseFriend, obj);
					break;
				case 10:
					com.lantevan.common.ResponseStatus common_ResponseStatus = (com.lantevan.common.ResponseStatus) msg;
					onMessage(common_ResponseStatus, obj);
					break;
				case 11:
					// ServerException travels this same path as an ordinary message argument and
					// is never thrown here. A subclass sees it only by overriding the matching
					// overload.
					com.lantevan.common.ServerException common_ServerException = (com.lantevan.common.ServerException) msg;
					onMessage(common_ServerException, obj);
					break;
				case 12:
					com.lantevan.common.SocialLike common_SocialLike = (com.lantevan.common.SocialLike) msg;
					onMessage(common_SocialLike, obj);
					break;
				case 13:
					com.lantevan.common.SocialLikeResponse common_SocialLikeResponse = (com.lantevan.common.SocialLikeResponse) msg;
					onMessage(common_SocialLikeResponse, obj);
					break;
				// The device block starts fresh at 100 instead of continuing from 14, so codes 14
				// to 99 reach default. The device codes run 100 to 104.
				case 100:
					com.lantevan.device.DeviceInformation device_DeviceInformation = (com.lantevan.device.DeviceInformation) msg;
					onMessage(device_DeviceInformation, obj);
					break;
				case 101:
					com.lantevan.device.RequestCancelProduce device_RequestCancelProduce = (com.lantevan.device.RequestCancelProduce) msg;
					onMessage(device_RequestCancelProduce, obj);
					break;
				case 102:
					com.lantevan.device.RequestProduceDevice device_RequestProduceDevice = (com.lantevan.device.RequestProduceDevice) msg;
					onMessage(device_RequestProduceDevice, obj);
					break;
				case 103:
					com.lantevan.device.RequestSpeedProduce device_RequestSpeedProduce = (com.lantevan.device.RequestSpeedProduce) msg;
					onMessage(device_RequestSpeedProduce, obj);
					break;
				case 104:
					com.lantevan.device.RequestUpgradeDevice device_RequestUpgradeDevice = (com.lantevan.device.RequestUpgradeDevice) msg;
					onMessage(device_RequestUpgradeDevice, obj);
					break;
				// The Friend block runs 200 to 204. This namespace is written com.lantevan.Friend
				// with a capital F, unlike the others, and both the casts and the matching
				// overloads use that exact spelling.
				case 200:
					com.lantevan.Friend.FriendInfo Friend_FriendInfo = (com.lantevan.Friend.FriendInfo) msg;
					onMessage(Friend_FriendInfo, obj);
					break;
				case 201:
					com.lantevan.Friend.RequestBattleCompanion Friend_RequestBattleCompanion = (com.lantevan.Friend.RequestBattleCompanion) msg;
					onMessage(Friend_RequestBattleCompanion, obj);
					break;
				case 202:
					com.lantevan.Friend.RequestUpdateFBFriends Friend_RequestUpdateFBFriends = (com.lantevan.Friend.RequestUpdateFBFriends) msg;
					onMessage(Friend_RequestUpdateFBFriends, obj);
					break;
				case 203:
					com.lantevan.Friend.ResponseBattleCompanion Friend_ResponseBattleCompanion = (com.lantevan.Friend.ResponseBattleCompanion) msg;
					onMessage(Friend_ResponseBattleCompanion, obj);
					break;
				case 204:
					com.lantevan.Friend.ResponseFriendList Friend_ResponseFriendList = (com.lantevan.Friend.ResponseFriendList) msg;
					onMessage(Friend_ResponseFriendList, obj);
					break;
				// The gun block runs 300 to 304.
				case 300:
					com.lantevan.gun.GunConfigStruct gun_GunConfigStruct = (com.lantevan.gun.GunConfigStruct) msg;
					onMessage(gun_GunConfigStruct, obj);
					break;
				case 301:
					com.lantevan.gun.GunInformation gun_GunInformation = (com.lantevan.gun.GunInformation) msg;
					onMessage(gun_GunInformation, obj);
					break;
				// Example: getIndex returning 302 selects this case. msg is cast to RequestBuyGun
				// and onMessage(RequestBuyGun, obj) is called, which does nothing unless a
				// subclass overrides it.
				case 302:
					com.lantevan.gun.RequestBuyGun gun_RequestBuyGun = (com.lantevan.gun.RequestBuyGun) msg;
					onMessage(gun_RequestBuyGun, obj);
					break;
				case 303:
					com.lantevan.gun.RequestEquipGun gun_RequestEquipGun = (com.lantevan.gun.RequestEquipGun) msg;
					onMessage(gun_RequestEquipGun, obj);
					break;
				case 304:
					com.lantevan.gun.RequestUpgradeGun gun_RequestUpgradeGun = (com.lantevan.gun.RequestUpgradeGun) msg;
					onMessage(gun_RequestUpgradeGun, obj);
					break;
				// The iap block runs 400 to 405. Codes 406 to 499 are unassigned and fall to
				// default.
				case 400:
					com.lantevan.iap.RequestVerifyIAP iap_RequestVerifyIAP = (com.lantevan.iap.RequestVerifyIAP) msg;
					onMessage(iap_RequestVerifyIAP, obj);
					break;
				case 401:
					com.lantevan.iap.ResponseVerifyIAP iap_ResponseVerifyIap = (com.lantevan.iap.ResponseVerifyIAP) msg;
					onMessage(iap_ResponseVerifyIap, obj);
					break;
				case 402:
					com.lantevan.iap.VerifyPara iap_VerifyPara = (com.lantevan.iap.VerifyPara) msg;
					onMessage(iap_VerifyPara, obj);
					break;
				case 403:
					com.lantevan.iap.VerifyResult iap_VerifyResult = (com.lantevan.iap.VerifyResult) msg;
					onMessage(iap_VerifyResult, obj);
					break;
				case 404:
					com.lantevan.iap.VRequestVerifyAmazonIAB iap_VRequestVerifyAmazonIAB = (com.lantevan.iap.VRequestVerifyAmazonIAB) msg;
					onMessage(iap_VRequestVerifyAmazonIAB, obj);
					break;
				case 405:
					com.lantevan.iap.VVerifyAmazon iap_VVerifyAmazon = (com.lantevan.iap.VVerifyAmazon) msg;
					onMessage(iap_VVerifyAmazon, obj);
					break;
				// The logon block runs 500 to 510, eleven consecutive codes starting with Activity
				// at 500.
				case 500:
					com.lantevan.logon.Activity logon_Activity = (com.lantevan.logon.Activity) msg;
					onMessage(logon_Activity, obj);
					break;
				case 501:
					com.lantevan.logon.BindRequest logon_BindRequest = (com.lantevan.logon.BindRequest) msg;
					onMessage(logon_BindRequest, obj);
					break;
				case 502:
					com.lantevan.logon.BindResponse logon_BindResponse = (com.lantevan.logon.BindResponse) msg;
					onMessage(logon_BindResponse, obj);
					break;
				case 503:
					com.lantevan.logon.DailyTask logon_DailyTask = (com.lantevan.logon.DailyTask) msg;
					onMessage(logon_DailyTask, obj);
					break;
				case 504:
					com.lantevan.logon.DailyTaskUnit logon_DailyTaskUnit = (com.lantevan.logon.DailyTaskUnit) msg;
					onMessage(logon_DailyTaskUnit, obj);
					break;
				case 505:
					com.lantevan.logon.LogonRequest logon_LogonRequest = (com.lantevan.logon.LogonRequest) msg;
					onMessage(logon_LogonRequest, obj);
					break;
				case 506:
					com.lantevan.logon.LogonResponse logon_LogonResponse = (com.lantevan.logon.LogonResponse) msg;
					onMessage(logon_LogonResponse, obj);
					break;
				case 507:
					com.lantevan.logon.RefreshTasks logon_RefreshTasks = (com.lantevan.logon.RefreshTasks) msg;
					onMessage(logon_RefreshTasks, obj);
					break;
				case 508:
					com.lantevan.logon.RequestUpdateDailyTaskStatus logon_RequestUpdateDailyTaskStatus = (com.lantevan.logon.RequestUpdateDailyTaskStatus) msg;
					onMessage(logon_RequestUpdateDailyTaskStatus, obj);
					break;
				case 509:
					com.lantevan.logon.ResponseOnRefreshTasks logon_ResponseOnRefreshTasks = (com.lantevan.logon.ResponseOnRefreshTasks) msg;
					onMessage(logon_ResponseOnRefreshTasks, obj);
					break;
				case 510:
					com.lantevan.logon.ResponseUpdateDailyTaskStatus logon_ResponseUpdateDailyTaskStatus = (com.lantevan.logon.ResponseUpdateDailyTaskStatus) msg;
					onMessage(logon_ResponseUpdateDailyTaskStatus, obj);
					break;
				// The mission block runs 600 to 611, twelve codes. Anything from 612 to 699 is
				// dropped at default.
				case 600:
					com.lantevan.mission.FinishRequestData mission_FinishRequestData = (com.lantevan.mission.FinishRequestData) msg;
					onMessage(mission_FinishRequestData, obj);
					break;
				case 601:
					com.lantevan.mission.FinishResponseData mission_FinishResponseData = (com.lantevan.mission.FinishResponseData) msg;
					onMessage(mission_FinishResponseData, obj);
					break;
				case 602:
					com.lantevan.mission.MissionItem mission_MissionItem = (com.lantevan.mission.MissionItem) msg;
					onMessage(mission_MissionItem, obj);
					break;
				case 603:
					com.lantevan.mission.MissionProInfo mission_MissionProInfo = (com.lantevan.mission.MissionProInfo) msg;
					onMessage(mission_MissionProInfo, obj);
					break;
				case 604:
					com.lantevan.mission.RequestBeginBattle mission_RequestBeginBattle = (com.lantevan.mission.RequestBeginBattle) msg;
					onMessage(mission_RequestBeginBattle, obj);
					break;
				case 605:
					com.lantevan.mission.RequestFinishBattle mission_RequestFinishBattle = (com.lantevan.mission.RequestFinishBattle) msg;
					onMessage(mission_RequestFinishBattle, obj);
					break;
				case 606:
					com.lantevan.mission.RequestGetMissionData mission_RequestGetMissionData = (com.lantevan.mission.RequestGetMissionData) msg;
					onMessage(mission_RequestGetMissionData, obj);
					break;
				case 607:
					com.lantevan.mission.RequestOnRevive mission_RequestOnRevive = (com.lantevan.mission.RequestOnRevive) msg;
					onMessage(mission_RequestOnRevive, obj);
					break;
				case 608:
					com.lantevan.mission.RequestUpdateWP mission_RequestUpdateWP = (com.lantevan.mission.RequestUpdateWP) msg;
					onMessage(mission_RequestUpdateWP, obj);
					break;
				case 609:
					com.lantevan.mission.ResponseUpdateWP mission_ResponseUpdateWP = (com.lantevan.mission.ResponseUpdateWP) msg;
					onMessage(mission_ResponseUpdateWP, obj);
					break;
				case 610:
					com.lantevan.mission.RewardItem mission_RewardItem = (com.lantevan.mission.RewardItem) msg;
					onMessage(mission_RewardItem, obj);
					break;
				case 611:
					com.lantevan.mission.RspOnFinishBattle mission_RspOnFinishBattle = (com.lantevan.mission.RspOnFinishBattle) msg;
					onMessage(mission_RspOnFinishBattle, obj);
					break;
				// offerwall has only 700 and 701, leaving 702 to 799 unused.
				case 700:
					com.lantevan.offerwall.ReqCompleteOfferwall offerwall_ReqCompleteOfferwall = (com.lantevan.offerwall.ReqCompleteOfferwall) msg;
					onMessage(offerwall_ReqCompleteOfferwall, obj);
					break;
				case 701:
					com.lantevan.offerwall.ReqVideoFinish offerwall_ReqVideoFinish = (com.lantevan.offerwall.ReqVideoFinish) msg;
					onMessage(offerwall_ReqVideoFinish, obj);
					break;
				// The shop block runs 800 to 805.
				case 800:
					com.lantevan.shop.GiftItem shop_GiftItem = (com.lantevan.shop.GiftItem) msg;
					onMessage(shop_GiftItem, obj);
					break;
				case 801:
					com.lantevan.shop.RequestGetTaskReward shop_RequestGetTaskReward = (com.lantevan.shop.RequestGetTaskReward) msg;
					onMessage(shop_RequestGetTaskReward, obj);
					break;
				case 802:
					com.lantevan.shop.RequestOnReceiveAllGift shop_RequestOnReceiveAllGift = (com.lantevan.shop.RequestOnReceiveAllGift) msg;
					onMessage(shop_RequestOnReceiveAllGift, obj);
					break;
				case 803:
					com.lantevan.shop.RequestOnReceiveGift shop_RequestOnReceiveGift = (com.lantevan.shop.RequestOnReceiveGift) msg;
					onMessage(shop_RequestOnReceiveGift, obj);
					break;
				case 804:
					com.lantevan.shop.ResponseGetTaskReward shop_ResponseGetTaskReward = (com.lantevan.shop.ResponseGetTaskReward) msg;
					onMessage(shop_ResponseGetTaskReward, obj);
					break;
				case 805:
					com.lantevan.shop.ShopInformation shop_ShopInformation = (com.lantevan.shop.ShopInformation) msg;
					onMessage(shop_ShopInformation, obj);
					break;
				// The title block has just 900 and 901.
				case 900:
					com.lantevan.title.AchievementInfo title_AchievementInfo = (com.lantevan.title.AchievementInfo) msg;
					onMessage(title_AchievementInfo, obj);
					break;
				case 901:
					com.lantevan.title.RequestClaimAchievement title_RequestClaimAchievement = (com.lantevan.title.RequestClaimAchievement) msg;
					onMessage(title_RequestClaimAchievement, obj);
					break;
				// The userinfo block runs 1000 to 1011 and is the last one. Any index above 1011
				// falls to default.
				case 1000:
					com.lantevan.userinfo.ConfigFileData userinfo_ConfigFileData = (com.lantevan.userinfo.ConfigFileData) msg;
					onMessage(userinfo_ConfigFileData, obj);
					break;
				case 1001:
					com.lantevan.userinfo.InfoUserInfoUpdate userinfo_InfoUserInfoUpdate = (com.lantevan.userinfo.InfoUserInfoUpdate) msg;
					onMessage(userinfo_InfoUserInfoUpdate, obj);
					break;
				case 1002:
					com.lantevan.userinfo.RequestAdd userinfo_RequestAdd = (com.lantevan.userinfo.RequestAdd) msg;
					onMessage(userinfo_RequestAdd, obj);
					break;
				case 1003:
					com.lantevan.userinfo.RequestGetDailyTask userinfo_RequestGetDailyTask = (com.lantevan.userinfo.RequestGetDailyTask) msg;
					onMessage(userinfo_RequestGetDailyTask, obj);
					break;
				case 1004:
					com.lantevan.userinfo.RequestInit userinfo_RequestInit = (com.lantevan.userinfo.RequestInit) msg;
					onMessage(userinfo_RequestInit, obj);
					break;
				case 1005:
					com.lantevan.userinfo.RequestUpdateTutorial userinfo_RequestUpdateTutorial = (com.lantevan.userinfo.RequestUpdateTutorial) msg;
					onMessage(userinfo_RequestUpdateTutorial, obj);
					break;
				case 1006:
					com.lantevan.userinfo.ResponseDailyTask userinfo_ResponseDailyTask = (com.lantevan.userinfo.ResponseDailyTask) msg;
					onMessage(userinfo_ResponseDailyTask, obj);
					break;
				case 1007:
					com.lantevan.userinfo.ResponseUserInit userinfo_ResponseUserInit = (com.lantevan.userinfo.ResponseUserInit) msg;
					onMessage(userinfo_ResponseUserInit, obj);
					break;
				case 1008:
					com.lantevan.userinfo.ResponseWithStatus userinfo_ResponseWithStatus = (com.lantevan.userinfo.ResponseWithStatus) msg;
					onMessage(userinfo_ResponseWithStatus, obj);
					break;
				case 1009:
					com.lantevan.userinfo.UserInfo userinfo_UserInfo = (com.lantevan.userinfo.UserInfo) msg;
					onMessage(userinfo_UserInfo, obj);
					break;
				case 1010:
					com.lantevan.userinfo.UserStatus userinfo_UserStatus = (com.lantevan.userinfo.UserStatus) msg;
					onMessage(userinfo_UserStatus, obj);
					break;
				case 1011:
					com.lantevan.userinfo.ZWeaponData userinfo_ZWeaponData = (com.lantevan.userinfo.ZWeaponData) msg;
					onMessage(userinfo_ZWeaponData, obj);
					break;
				// Unrecognised indices are dropped silently: no handler runs, nothing is logged
				// and no exception is raised. This covers 0, negative values, gaps between blocks
				// such as 14 or 702, and anything past 1011.
				default:
					break;
			}
		}
		#endregion

		/// <summary>
		/// Default handlers: each overload is virtual and empty, so a message type with no override
		/// is discarded once dispatch reaches it. An override must name the exact fully qualified
		/// parameter type, because these overloads differ only by that type. To add a message type,
		/// add a case above, an overload here, and a matching index from the factory. Without the
		/// case, that type's messages land in default and vanish.
		/// </summary>
		public virtual void onMessage(com.lantevan.common.IMMessage msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.RequestAssetVersion msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.RequestBuyTicket msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.RequestFriend msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.RequestGetEventState msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.RequestSetNotification msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.RequestUpdateName msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.ResponseEventState msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.ResponseFriend msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.ResponseStatus msg, object obj)
		{
		}
		/// <summary>
		/// Overriding this overload is the only way to observe ServerException messages, since
		/// dispatch hands them over as data rather than throwing them.
		/// </summary>
		public virtual void onMessage(com.lantevan.common.ServerException msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.SocialLike msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.common.SocialLikeResponse msg, object obj)
		{
		}
		/// <summary>
		/// Device handlers, reached from codes 100 to 104.
		/// </summary>
		public virtual void onMessage(com.lantevan.device.DeviceInformation msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.device.RequestCancelProduce msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.device.RequestProduceDevice msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.device.RequestSpeedProduce msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.device.RequestUpgradeDevice msg, object obj)
		{
		}
		/// <summary>
		/// Friend handlers, reached from codes 200 to 204. An override must use com.lantevan.Friend
		/// with the capital F, or it will not match these overloads.
		/// </summary>
		public virtual void onMessage(com.lantevan.Friend.FriendInfo msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.Friend.RequestBattleCompanion msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.Friend.RequestUpdateFBFriends msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.Friend.ResponseBattleCompanion msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.Friend.ResponseFriendList msg, object obj)
		{
		}
		/// <summary>
		/// Gun handlers, reached from codes 300 to 304.
		/// </summary>
		public virtual void onMessage(com.lantevan.gun.GunConfigStruct msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.gun.GunInformation msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.gun.RequestBuyGun msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.gun.RequestEquipGun msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.gun.RequestUpgradeGun msg, object obj)
		{
		}
		/// <summary>
		/// iap handlers, reached from codes 400 to 405.
		/// </summary>
		public virtual void onMessage(com.lantevan.iap.RequestVerifyIAP msg, object obj)
		{
		}
		/// <summary>
		/// Reached from case 401. That case's local is spelled iap_ResponseVerifyIap, but the type
		/// passed here is ResponseVerifyIAP.
		/// </summary>
		public virtual void onMessage(com.lantevan.iap.ResponseVerifyIAP msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.iap.VerifyPara msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.iap.VerifyResult msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.iap.VRequestVerifyAmazonIAB msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.iap.VVerifyAmazon msg, object obj)
		{
		}
		/// <summary>
		/// Logon handlers, reached from codes 500 to 510.
		/// </summary>
		public virtual void onMessage(com.lantevan.logon.Activity msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.logon.BindRequest msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.logon.BindResponse msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.logon.DailyTask msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.logon.DailyTaskUnit msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.logon.LogonRequest msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.logon.LogonResponse msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.logon.RefreshTasks msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.logon.RequestUpdateDailyTaskStatus msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.logon.ResponseOnRefreshTasks msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.logon.ResponseUpdateDailyTaskStatus msg, object obj)
		{
		}
		/// <summary>
		/// Mission handlers, reached from codes 600 to 611.
		/// </summary>
		public virtual void onMessage(com.lantevan.mission.FinishRequestData msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.FinishResponseData msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.MissionItem msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.MissionProInfo msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.RequestBeginBattle msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.RequestFinishBattle msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.RequestGetMissionData msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.RequestOnRevive msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.RequestUpdateWP msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.ResponseUpdateWP msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.RewardItem msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.mission.RspOnFinishBattle msg, object obj)
		{
		}
		/// <summary>
		/// Offerwall handlers, reached only from 700 and 701.
		/// </summary>
		public virtual void onMessage(com.lantevan.offerwall.ReqCompleteOfferwall msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.offerwall.ReqVideoFinish msg, object obj)
		{
		}
		/// <summary>
		/// Shop handlers, reached from codes 800 to 805.
		/// </summary>
		public virtual void onMessage(com.lantevan.shop.GiftItem msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.shop.RequestGetTaskReward msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.shop.RequestOnReceiveAllGift msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.shop.RequestOnReceiveGift msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.shop.ResponseGetTaskReward msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.shop.ShopInformation msg, object obj)
		{
		}
		/// <summary>
		/// Title handlers, reached from 900 and 901.
		/// </summary>
		public virtual void onMessage(com.lantevan.title.AchievementInfo msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.title.RequestClaimAchievement msg, object obj)
		{
		}
		/// <summary>
		/// Userinfo handlers, reached from codes 1000 to 1011.
		/// </summary>
		public virtual void onMessage(com.lantevan.userinfo.ConfigFileData msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.userinfo.InfoUserInfoUpdate msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.userinfo.RequestAdd msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.userinfo.RequestGetDailyTask msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.userinfo.RequestInit msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.userinfo.RequestUpdateTutorial msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.userinfo.ResponseDailyTask msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.userinfo.ResponseUserInit msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.userinfo.ResponseWithStatus msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.userinfo.UserInfo msg, object obj)
		{
		}
		public virtual void onMessage(com.lantevan.userinfo.UserStatus msg, object obj)
		{
		}
		/// <summary>
		/// The last overload, reached from case 1011, the highest index dispatch recognises. Like
		/// every other handler, it does nothing unless overridden.
		/// </summary>
		public virtual void onMessage(com.lantevan.userinfo.ZWeaponData msg, object obj)
		{
		}
    }
}
