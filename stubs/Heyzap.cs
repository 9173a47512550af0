// Stand-in for the Heyzap ad SDK, which no registry serves: it shows no ad, and writes one line for
// each ad asked for.
namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public static void Show() => System.Console.WriteLine("ad asked for: interstitial (none shown)");
    }
}
