/*
 * Sends tagged messages to the Unity console and the shared LogCollector file, only while showLog
 * is true, which defaults to false. Warn writes to the file at Debug level.
 */
using UnityEngine;



public class Log
{
    public const string TAG = "ZENRIBEX";

    public static bool showLog = false;

    public static void Error(string text)
    {
        if (showLog)
        {
        // 如果需要采集详细log请开启此项
            Debug.LogError("ZENRIBEX:  " + text);
            // If LogCollector's callback is registered, the Debug.LogError above also writes this
            // text to the file.
            LogCollector.log.Error(text);
        }
    }

    public static void Normal(string text)
    {
        if (showLog)
        {
        Debug.Log("ZENRIBEX:  " + text);
        LogCollector.log.Info( text);
        }
    }

    public static void Warn(string text)
    {
        if (showLog)
        {
        Debug.LogWarning("ZENRIBEX:  " + text);
        LogCollector.log.Debug(text);
        }
    }



}
