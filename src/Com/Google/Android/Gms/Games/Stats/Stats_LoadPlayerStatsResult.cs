/*
 * Result of loading player stats, carrying a status and the stats themselves.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
    }
}
