#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS))
#pragma warning disable 1591

using GooglePlayGames.OurUtils;
using GooglePlayGames.Native.PInvoke;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
        float getAverageSessionLength ();
        float getChurnProbability ();
        int getDaysSinceLastPlayed ();
        int getNumberOfPurchases ();
        int getNumberOfSessions ();
        float getSessionPercentile ();
        float getSpendPercentile ();
        float getSpendProbability ();
    }

    public interface Stats
    {
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats (Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        PlayerStats getPlayerStats ();
    }

}
#endif
