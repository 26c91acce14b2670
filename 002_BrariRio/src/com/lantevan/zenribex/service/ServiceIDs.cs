/*
 * Service identifiers numbered consecutively from 1 to 24 with no gaps, so a member added after
 * RequestSaleGun would take 25. The enum is int-backed, so passing a value where a uint
 * servletType is expected needs an explicit cast.
 */
namespace com.lantevan.zenribex.service
{
    public enum ServiceIDs
    {
        GameInit = 1,
        Logon = 2,
        Friend = 3,
        IMMessage = 4,
        UpdateName = 5,
        UpdateAvatar = 6,
        ResponseUserInit = 7,
        RequestInit = 8,
        RequestUpdateMoney = 9,
        RequestUpdateName = 10,
        RequestUpdateDiamond = 11,
        RequestUpdateGas = 12,
        RequestUpdateExp = 13,
        RequestUpdateRefulePoint = 14,
        RequestUpdateWP = 15,
        RequestUpdateLevel = 16,
        ResponseFriends = 17,
        RequestUpdateDevice = 18,
        ResponseGuns = 19,
        RequestGetRandomTasksData = 20,
        RequestUpdateEquipedGun = 21,
        RequestUpdateGunProperty = 22,
        RequestBuyGoods = 23,
        RequestSaleGun = 24,
    }
}
