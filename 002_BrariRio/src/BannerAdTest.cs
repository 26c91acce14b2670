/*
 * Test component that sets the ad layout to an 854×480 design size, waits for the ad loader and
 * the settings to load, and then shows the feature and slide ads.
 */
using UnityEngine;
using System.Collections;
using Lantevan.BannerAd;

public class BannerAdTest : MonoBehaviour {
	public GameAdShow featureAd;
	public FTSlideAd slideAd;
	IEnumerator  Start () 
	{
		FTAdGlobalSetting.gameSreenWidth = 854;
		FTAdGlobalSetting.gameScreenHeight = 480;
		yield return FTGameAdLoader.StartLoad(0);
		yield return FTAdGlobalSetting.LoadSetting();
		Debug.Log(FTAdGlobalSetting.isDone);
		featureAd.Show();
		slideAd.Show();
	
	}
	
	
}
