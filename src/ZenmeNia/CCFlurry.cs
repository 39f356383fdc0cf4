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
		/// <summary>
		/// The name a scene goes by in analytics.
		/// </summary>
		public static string GetFlurrySceneName(TallenorSceneID sceneID)
		{
			return sceneID.ToString();
		}

		/// <summary>
		/// The gold balance as analytics records it.
		/// </summary>
		public static string GetCoinsBallance(int goldNum)
		{
			return goldNum.ToString();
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
