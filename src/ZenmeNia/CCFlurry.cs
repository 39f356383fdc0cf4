using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Analytics events; each one goes to the log.
	/// </summary>
	public static class CCFlurry
	{
		private const int CoinsBucket = 100;

		/// <summary>
		/// How the player came to the scene entered next.
		/// </summary>
		public static SceneEntryFrom m_SpecialSceneEntryFrom;

		/// <summary>
		/// The coin balance as analytics reports it: the hundred it falls in, as "100-199".
		/// </summary>
		public static string GetCoinsBallance(int gold)
		{
			int low = gold / CoinsBucket * CoinsBucket;
			return low + "-" + (low + CoinsBucket - 1);
		}

		/// <summary>
		/// The name a scene goes by in analytics.
		/// </summary>
		public static string GetFlurrySceneName(TallenorSceneID sceneID)
		{
			return sceneID.ToString();
		}

		public static void LogEvent(string eventName)
		{
			Debug.Log("Flurry: " + eventName);
		}

		public static void LogEvent(string eventName, Dictionary<string, object> parameters)
		{
			Debug.Log("Flurry: " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value).ToArray()) + "}");
		}
	}
}
