using UnityEngine;


namespace Com.Google.Android.Gms.Games.Stats
{
	// #################################################
	// PlayerStats Wrapper
	// #################################################
	public interface PlayerStats
	{
		/// <summary>
		/// The getters keep the Java method names of the wrapped Android player stats object.
		/// </summary>
		float getAverageSessionLength();

		float getChurnProbability();

		int getDaysSinceLastPlayed();

		int getNumberOfPurchases();

		int getNumberOfSessions();

		float getSessionPercentile();

		float getSpendPercentile();

		float getSpendProbability();

		float getHighSpenderProbability();

		float getTotalSpendNext28Days();
	}
}
