/*
 * Holds game-wide constants: gem costs for revive, full WP, upgrade and binding, plus fixed
 * numeric tables that are filled on first use of the class. The gem costs start at the defaults
 * below and are overwritten once the server's user-init response is passed to GenerateServerData.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using com.lantevan.userinfo;

public static class ConstantData
{//复活，满血，升级need多少宝石
    public static Vector3 cameraScale = new Vector3(0.6671875f, 0.6666667f, 1);
    public static int reviveNeedGems = 5;
    public static int fullWPNeedGems = 10;
    public static int upgradeAPKGems = 30;
    public static int bindGems = 30;
    public static float[,] titleInitiativeData;
    public static float[,] titlePassiveData;
    public static float[,] gemsData;
    public static float[,] coinsData;

    public static float[] packagePriceData = new[] { 0.1f, 15, 30, 29, 29, 30, 480, 980, 2880 };

    /// <summary>
    /// Runs Initialize before any member is first used, so the tables are already assigned when
    /// they are read through this class.
    /// </summary>
    static ConstantData()
    {
        Initialize();
    }

    public static void Initialize()
    {
        //ClickStage对应的gameScore的暴击率
        //HotStage对应移动距离的金币率
        try
        {
            titleInitiativeData = new float[,] { { 6f, 0.2f, 50f }, { 5f, 5f, 60f }, { 5f, 0.3f, 45f }, { 300f, 30f, 50f } };//clickStage4，大幅度提高点击的暴击率，对热身没什么影响
            titlePassiveData = new float[,] { { 5, 1 }, { 10, 1 }, { 10, 1 }, { 10, 2 } };//单次掉落的金币
            // gemsData and coinsData each have six rows of two values; titleInitiativeData has
            // four rows of three and titlePassiveData four rows of two.
            gemsData = new float[,] { { 60f, 6f }, { 160f, 15f }, { 360f, 30f }, { 750f, 60f }, { 1325, 100f }, { 3200, 200 } };
            coinsData = new float[,] { { 3000, 6 }, { 8000, 15 }, { 18000f, 30 }, { 37500f, 60f }, { 66500f, 100 }, { 160000, 200 } };

        }
        catch (Exception exception)
        {
            // An exception is only logged frame by frame with file, method and line, so any table
            // not yet assigned stays unassigned.
            var st = new StackTrace(exception, true);
            for (var i = 0; i < st.FrameCount; i++)
            {
                StackFrame sf = st.GetFrame(i);
                UnityEngine.Debug.Log("High up the call stack, Method: " + sf.GetFileName() + ":" + sf.GetMethod() + ":" + sf.GetFileLineNumber());
            }
        }
    }

    public static void GenerateServerData(ResponseUserInit info)
    {
        reviveNeedGems = info.ConfigData.ReviveGems;
        fullWPNeedGems = info.ConfigData.FullWPGems;
        upgradeAPKGems = info.ConfigData.UpgradeAPKGems;
        bindGems = info.ConfigData.BindGems;

    }
}
