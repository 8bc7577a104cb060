/// <summary>
/// Indicates the position of the banner
/// </summary>
public enum IronSourceBannerPosition
{
    /// <summary>
    /// Values start at 1, so 0 is not a valid position.
    /// </summary>
    TOP = 1, BOTTOM = 2
};

/// <summary>
/// Indicates the size of the banner
/// </summary>
public enum IronSourceBannerSize
{
     /// <summary> Banner [320x50]</summary>
     BANNER = 1,
     /// <summary> Large [320x90]</summary>
     LARGE_BANNER,
     /// <summary> Rectangle [300×250]</summary>
     RECTANGLE_BANNER,
     /// <summary> Banner [320x50]</summary>
     [System.Obsolete ("This format will stop being supported, please use BANNER as an alternative", false)]
     TABLET_BANNER,
     /// <summary> Adaptive sizes [320 x Variable]</summary>
     SMART_BANNER
};
