/*
 * Static file helpers built around a cache root. They resolve asset bundle paths, create folders
 * and store each asset version as a 4-byte big-endian file read back through a WWW coroutine. They
 * also keep a device GUID and appended account IDs in one fixed external folder. Every
 * relative-path helper reads _root at call time, so changing Root redirects later calls but not
 * files already written.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;

public class StorageManager
{
    /// <summary>
    /// Built once from persistentDataPath when the class initialises; the Root setter can replace
    /// it.
    /// </summary>
    static string _root = Application.persistentDataPath + "/Cache";
    private const string AssetVersionInfoDir = "Package";

    /// <summary>
    /// All four paths name the same folder; the files inside are told apart by name: guid,
    /// facebookid, googleid and amazonid.
    /// </summary>
    static string GUID_PATH = "/sdcard/.com.lantevan.zombieonline";
    static string FACEBOOK_IDS_PATH = "/sdcard/.com.lantevan.zombieonline";
    static string GOOGLE_IDS_PATH = "/sdcard/.com.lantevan.zombieonline";
    static string AMAZON_IDS_PATH = "/sdcard/.com.lantevan.zombieonline";

    public static Coroutine LoadAssetBundle(string fileName, Action<AssetBundle> onDone, bool isInternal = true, bool loadFromCacheOrDownload = false, Action<float> onProgress = null)
    {
        string absPath;

        if (isInternal)
        {
            absPath = Application.streamingAssetsPath + "/" + fileName;
        }
        else
        {
            absPath = _root + "/" + AssetVersionInfoDir + "/" + fileName;
        }

        if (!absPath.Contains("://"))
        {
            absPath = "file://" + absPath;
        }

        return AssetBundleManager.LoadAssetBundle(absPath, onDone, onProgress, loadFromCacheOrDownload);
    }

    /// <summary>
    /// Returns true only if the folder already existed. False means it was just created, not that
    /// creation failed.
    /// </summary>
    public static bool ExistOrCreateDirAbsolutely(string path)
    {
        if (Directory.Exists(path))
        {
            return true;
        }
        Directory.CreateDirectory(path);
        return false;
    }

    public static bool ExistOrCreateDir(string relativePath)
    {
        return ExistOrCreateDirAbsolutely(_root + "/" + relativePath);
    }

    public static bool ExistFile(string relativePath)
    {
        return File.Exists(_root + "/" + relativePath);
    }

    public static void WriteAllBytes(string relativePath, byte[] data)
    {
        File.WriteAllBytes(_root + "/" + relativePath, data);
    }

    public static string GetFullPath(string relativePath)
    {
        return _root + "/" + relativePath;
    }

    /// <summary>
    /// Big-endian order, most significant byte first: 258 becomes {0, 0, 1, 2}.
    /// </summary>
    private static byte[] IntToBytes(int value)
    {
        int v2 = value;
        byte[] src = new byte[]{
            (byte)(v2 >> 24),
            (byte)(v2 >> 16),
            (byte)(v2 >> 8),
            (byte)v2};
        return src;
    }

    /// <summary>
    /// Reverses IntToBytes and needs at least 4 bytes: {0, 0, 1, 2} gives 258.
    /// </summary>
    public static int BytesToInt(byte[] bytes)
    {
        return (int)(((bytes[0] << 0x18) | (bytes[1] << 0x10)) | (bytes[2] << 8)) | bytes[3];
    }

    public static string Root
    {
        get
        {
            return _root;
        }
        set
        {
            _root = value;
        }
    }

    public static bool ExistOrCreateRoot()
    {
        return ExistOrCreateDirAbsolutely(_root);
    }

    #region assets version related

    /**Version**/
    public static void SaveAssetsVersion(int version, ResourceType type)
    {
        // The file name is "version" followed by the enum member name of type, so each resource
        // type keeps its own version file.
        ExistOrCreateDirAbsolutely(Root + "/" + AssetVersionInfoDir);
        File.WriteAllBytes(Root + "/" + AssetVersionInfoDir + "/" + "version" + type.ToString(), IntToBytes(version));
    }

    /// <summary>
    /// Asynchronous. A missing file, a read error or any length other than 4 reports version 0.
    /// </summary>
    public static void LoadAssetsVersion(Action<int> onDone, ResourceType type)
    {
        LoadBinaryFile(Root + "/" + AssetVersionInfoDir + "/" + "version" + type.ToString(), delegate(byte[] binary)
        {
            if (binary==null || binary.Length != 4)
            {
                onDone(0);
                return;
            }

            onDone(BytesToInt(binary));
        });

    }

    /// <summary>
    /// Splits off the folder part of fileName, so "ui/a.unity3d" creates Package/ui. A name with no
    /// slash, or a slash only at index 0, leaves dir empty and creates Package itself.
    /// </summary>
    public static void SaveAssetBundle(byte[] binary, string fileName)
    {
        int end = fileName.LastIndexOf('/');
        string dir = string.Empty;
        if(end > 0)
        {
            dir = fileName.Substring(0, fileName.LastIndexOf('/'));
        }
        ExistOrCreateDirAbsolutely(Root + "/" + AssetVersionInfoDir + "/" + dir);
        File.WriteAllBytes(Root + "/" + AssetVersionInfoDir + "/" + fileName, binary);
    }

    public static Coroutine LoadBinaryFile(string absPath, Action<byte[]> onDone)
    {
        return MainThreadRunner.RunCoroutine(RoutineLoadBinaryFile(absPath, onDone));
    }

    /// <summary>
    /// An error from WWW reports null. Any exception inside the try, including one thrown by
    /// onDone, is logged and also reported as null.
    /// </summary>
    private static IEnumerator RoutineLoadBinaryFile(string absPath, Action<byte[]> onDone)
    {
        if (!absPath.Contains("://"))
        {
            absPath = "file://" + absPath;
        }

        WWW www = new WWW(absPath);
        yield return www;

        try
        {
            if (!string.IsNullOrEmpty(www.error))
            {
                onDone(null);
                yield break;
            }

            onDone(www.bytes);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            onDone(null);
        }
    }

    #endregion

    #region memory guid



    /// <summary>
    /// Write failures are only logged.
    /// </summary>
    public static void SaveGuid(string guid)
    {
        ExistOrCreateDirAbsolutely(GUID_PATH);
        try
        {
            File.WriteAllText(GUID_PATH+"/guid", guid);
        }
        catch
        {
            Debug.LogError("save guid to sd card failed");
        }
    }

    /// <summary>
    /// True only when the guid file exists and holds non-empty text.
    /// </summary>
    public static bool HadGuidLocal()
    {
        if (File.Exists(GUID_PATH + "/guid"))
        {
            string guid=File.ReadAllText(GUID_PATH + "/guid");
            if (guid == null || guid.Equals(string.Empty))
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Creates a GUID file if it is missing. If reading fails or gives empty text, it generates and
    /// saves a fresh GUID, so the result is never empty.
    /// </summary>
    public static string LoadGuid()
    {
        Log.Error("load guid:  " + SystemInfo.graphicsDeviceID+ "    :::   "+ SystemInfo.graphicsDeviceVendorID + "     ----     "+SystemInfo.deviceUniqueIdentifier);
        if (!File.Exists(GUID_PATH+"/guid"))
        {
            SaveGuid(Guid.NewGuid().ToString());
        }

        string guid = null;
        try
        {
            guid=File.ReadAllText(GUID_PATH + "/guid");
        }
        catch
        {
            Debug.LogError("read guid from sd failed");
        }

        if (string.IsNullOrEmpty(guid))
        {
            guid = Guid.NewGuid().ToString();
            SaveGuid(guid);
        }
        return guid;
    }

    /// <summary>
    /// Each call appends the ID followed by ';', so repeated IDs are stored again. The load methods
    /// return the raw joined text, or null if the file is missing.
    /// </summary>
    public static void SaveFBID(string id)
    {
        ExistOrCreateDirAbsolutely(FACEBOOK_IDS_PATH);
        File.AppendAllText(FACEBOOK_IDS_PATH+"/facebookid", id+";");
    }

    public static string LoadFBId()
    {
        if (!File.Exists(FACEBOOK_IDS_PATH + "/facebookid"))
            return null;
        return File.ReadAllText(FACEBOOK_IDS_PATH + "/facebookid");
    }

    public static void SaveGoogleID(string id)
    {
        // Copies PlusPlugin.playerID into GooglePlusManager.googleId whatever id is passed.
        GooglePlusManager.googleId = PlusPlugin.playerID;
        ExistOrCreateDirAbsolutely(GOOGLE_IDS_PATH);
        File.AppendAllText(GOOGLE_IDS_PATH + "/googleid", id + ";");
    }

    public static string LoadGoogleId()
    {
        if (!File.Exists(GOOGLE_IDS_PATH + "/googleid"))
            return null;
        return File.ReadAllText(GOOGLE_IDS_PATH + "/googleid");
    }

    public static void SaveAmazonID(string id)
    {
        ExistOrCreateDirAbsolutely(AMAZON_IDS_PATH);
        File.AppendAllText(AMAZON_IDS_PATH + "/amazonid", id + ";");
    }

    public static string LoadAmazonId()
    {
        if (!File.Exists(AMAZON_IDS_PATH + "/amazonid"))
            return null;
        return File.ReadAllText(AMAZON_IDS_PATH + "/amazonid");
    }

    #endregion
}
