/*
 * Ad size and view type codes; each size also carries its pixel dimensions as a Description
 * attribute, which can be read through reflection.
 */
using System.ComponentModel;

public enum TapjoyDisplayAdSize
{
    [Description("320x50")]
    SIZE_320X50 = 0,
    [Description("640x100")]
    SIZE_640X100 = 1,
    [Description("768x90")]
    SIZE_768X90 = 2,
}

public enum TapjoyViewType
{
    OFFERWALL = 0,
    FULL_SCREEN_AD = 1,
    VIDEO_AD = 2,
}
