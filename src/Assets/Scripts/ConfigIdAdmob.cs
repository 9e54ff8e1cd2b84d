/*
 * Builds one shared banner ad and one interstitial ad from the two ids when the class loads.
 */
using GoogleMobileAds.Api;

public class ConfigIdAdmob
{
    public static string bannerId = "";
    public static string interstitialId = "";

    public static BannerView bannerView = new BannerView(bannerId);
    public static InterstitialAd interstitial = new InterstitialAd(interstitialId);
}
