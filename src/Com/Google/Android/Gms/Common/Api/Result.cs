using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
	// #################################################
	// Result Wrapper
	// #################################################
	public interface Result
	{
		/// <summary>
		/// Base of every result type here, including Stats_LoadPlayerStatsResult.
		/// </summary>
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
}
