using UnityEngine;


namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {
        /// <summary>
        /// Asks for player statistics asynchronously.  If allowStaleData is equals true then only cached data can be returned. 
        /// With allowStaleData equal to false and no network access, this method will block for a long period and after that return error code STATUS_NETWORK_ERROR_NO_DATA.
        /// </summary>
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    /// <summary>
    /// Extends Result, so each stats load result carries getStatus alongside getPlayerStats.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        /// <summary>
        /// Returns an object with player stats.
        /// </summary>
        PlayerStats getPlayerStats();
    }
}
