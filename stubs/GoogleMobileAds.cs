// Stand-in for the ads SDK's types (namespace GoogleMobileAds.Api) that the ad interfaces in src/
// name. No ads are served here and no game code loads one.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
