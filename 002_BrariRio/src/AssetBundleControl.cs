/*
 * Downloads one asset bundle from a fixed local HTTP address when the component starts, then
 * writes the received bytes to a fixed path under Assets.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class AssetBundleControl : MonoBehaviour {
    private string _assetName;
    private string _bundleURL = "127.0.0.1:8080/site/Prefab_Boss0.unity3d";
    private string _loaclPath = "Assets/DownLoadBundleTest/boss0.unity3d";
	void Start () {
        StartCoroutine("DownloadAssetBundle");
	}

    IEnumerator DownloadAssetBundle()
    {
        using (WWW www = new WWW(_bundleURL))
        {
            yield return www;
            File.WriteAllBytes(_loaclPath, www.bytes);
        }
    }
	
}
