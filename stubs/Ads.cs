// Stand-ins for the ad and analytics services the game starts: AdHub (banner ads), Grow (Highway, Insights
// analytics) and the Google Mobile Ads request types. Plain: they record nothing and show nothing.
namespace GoogleMobileAds.Api
{
    public class AdSize { }
    public class AdRequest { }
}

public static class AdHub
{
    public static void Initialize() { }
    public static void HideBanner() { }
}

namespace Grow.Highway
{
    public static class GrowHighway { public static void Initialize() { } }
}

namespace Grow.Insights
{
    public static class GrowInsights { public static void Initialize() { } }
}
