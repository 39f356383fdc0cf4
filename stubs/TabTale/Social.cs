// Stand-in for the TabTale publisher framework's social service (Game Center / Play Games): never signed in; reports are logged.
using System;
using strange.extensions.signal.impl;
using UnityEngine;

namespace TabTale
{
	public interface ISocialService
	{
		event Action<bool> onAuthenticateEvent;
		void Init();
		bool IsAuthenticated { get; }
		void ShowLeaderboard();
		void ShowAchievements();
		void SetPlayerScore(string id, int score);
		void ReportProgress(string id, int progress);
	}

	public class SocialService : ISocialService
	{
		public event Action<bool> onAuthenticateEvent;

		public void Init()
		{
			Debug.Log("Social: init, not signed in");
			if (onAuthenticateEvent != null) onAuthenticateEvent(false);
		}

		public bool IsAuthenticated { get { return false; } }
		public void ShowLeaderboard() { Debug.Log("Social: show leaderboard"); }
		public void ShowAchievements() { Debug.Log("Social: show achievements"); }
		public void SetPlayerScore(string id, int score) { Debug.Log("Social: score " + id + " " + score); }
		public void ReportProgress(string id, int progress) { Debug.Log("Social: progress " + id + " " + progress); }
	}

	// The platform ids of the game's leaderboards and achievements: here the names themselves.
	public class LeaderboardConfigModel
	{
		public string GetLeaderboardId(string name) { return name; }
	}

	public class AchievementsConfigModel
	{
		public string GetAchievementId(string name) { return name; }
	}

	public class NetworkCheck { }
	public class RequestShowLeaderboardSignal : Signal { }
	public class RequestShowAchievementsSignal : Signal { }
}
