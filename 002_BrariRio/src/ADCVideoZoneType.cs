/// <summary>
/// None is 0, so it is the default for an unset field.
/// </summary>
public enum ADCVideoZoneType
{
    None,
    Interstitial,//插屏广告
    V4VC,//V4VC视频广告
}
