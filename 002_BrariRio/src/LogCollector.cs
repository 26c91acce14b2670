/*
 * Owns the shared EZLogger under persistentDataPath/Log, in append mode with all levels and a 1
 * MiB limit. init starts it and copies Unity errors and exceptions into the file.
 */
using UnityEngine;
using System.Text;
using DraroZo;

public class LogCollector 
{
    private static string LogFolder = Application.persistentDataPath + "/Log";
    /// <summary>
    /// Static initializers run in textual order, so LogFolder is already set when this logger is
    /// built.
    /// </summary>
    public static EZLogger log = new EZLogger("zombie_evil2_log.txt", LogFolder,true,(uint)EZLogger.Level.All,1048576);

    private System.Text.StringBuilder _builder = new System.Text.StringBuilder();

    public static void init()
    {
        log.Start();
        Application.RegisterLogCallback((condition, stackTrace, type) =>
        {
            Debug.LogError("collect logs000");
            if (type == LogType.Error || type == LogType.Exception)
            {
                Debug.LogError("collect logs");
                log.Error("[" + type + "]" + condition);
            }
        });
    }
}
