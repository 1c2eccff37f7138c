// Stand-in for the GameAnalytics SDK (an analytics service): events are printed, not sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Start,
		Complete,
		Fail
	}

	public static class GameAnalytics
	{
		public static void NewProgressionEvent (GAProgressionStatus status, string progression)
		{
			Debug.Log ("[analytics] " + status + " " + progression);
		}
	}
}
