// Stand-in for the GameAnalytics SDK (an analytics service, not rebuilt): only its namespace,
// which the game's files import; no member of it is called.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
    }
}
