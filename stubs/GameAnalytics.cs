// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK), an analytics server not rebuilt: a
// progression event is written to the log.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Undefined,
		Start,
		Complete,
		Fail
	}

	public static class GameAnalytics
	{
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
		{
			Debug.Log("GameAnalytics: " + progressionStatus + " " + progression01);
		}
	}
}
