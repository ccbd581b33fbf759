// Stand-in for GoogleMobileAds.Api.AdSize of the AdMob Unity plugin: the size of a banner.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();

        private AdSize()
        {
        }
    }
}
