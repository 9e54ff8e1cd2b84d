// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): there is no ad network
// here, so the ads only print what they do.
namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        string adUnitId;

        /// <summary>
        /// The plug-in's BannerView also takes a size and position.
        /// </summary>
        public BannerView(string adUnitId) { this.adUnitId = adUnitId; }

        public void Show() { System.Console.WriteLine("Banner ad shown (unit '" + adUnitId + "')"); }

        public void Hide() { System.Console.WriteLine("Banner ad hidden (unit '" + adUnitId + "')"); }
    }

    public class InterstitialAd
    {
        string adUnitId;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void Show() { System.Console.WriteLine("Interstitial ad shown (unit '" + adUnitId + "')"); }
    }
}
