// Stand-in for GoogleMobileAds.Api.AdPosition of the AdMob Unity plugin: where a banner sits on the screen.
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom
    }
}
