// Stand-in for TabTale's PSDK (publisher SDK): audience, cross-promotion locations, analytics and their events; requests are logged, no location is ever ready unless a test says so.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public interface IPsdkAudience
	{
		void SetBirthYear(int birthYear);
	}

	public interface IPsdkLocationManagerService
	{
		bool IsLocationReady(string location);
		void ReportLocation(string location);
		void Show(string location);
	}

	public interface IPsdkAnalytics
	{
		void LogEvent(long targets, string eventName, IDictionary<string, object> eventParams, bool timed);
	}

	public class PSDKMgr : IPsdkAudience, IPsdkLocationManagerService, IPsdkAnalytics
	{
		// The locations that have something to show: none until a test adds one.
		public static readonly HashSet<string> ReadyLocations = new HashSet<string>();

		static PSDKMgr() { EngineLoop.Resetting += () => ReadyLocations.Clear(); }

		public static PSDKMgr Instance { get; } = new PSDKMgr();

		public IPsdkAudience GetAudience() { return this; }
		public IPsdkLocationManagerService GetLocationManagerService() { return this; }
		public IPsdkAnalytics GetAnalyticsService() { return this; }

		public void SetBirthYear(int birthYear) { Debug.Log("PSDK: birth year " + birthYear); }

		public bool IsLocationReady(string location) { return ReadyLocations.Contains(location); }
		public void ReportLocation(string location) { Debug.Log("PSDK: report location " + location); }
		public void Show(string location) { Debug.Log("PSDK: show location " + location); }

		public void LogEvent(long targets, string eventName, IDictionary<string, object> eventParams, bool timed) { Debug.Log("PSDK: event " + eventName); }
	}

	// The PSDK's events; nothing raises them here.
	public class PsdkEventSystem
	{
		public static PsdkEventSystem Instance { get; } = new PsdkEventSystem();

		public event Action<string, long> onLocationLoadedEvent;
		public event Action<string, long> onClosedEvent;
	}
}
