namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumeration used to describe the type of native ad.
    /// </summary>
    public enum NativeAdType
    {
        // A custom format native ad with an arbitrary set of assets.
        CustomTemplate,
    }
}
