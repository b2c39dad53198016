// Stand-in for the UnityEngine.SocialPlatforms interfaces (the Unity engine) that Social and MYGPGS use; the
// Play Games stand-in (PlayGamesPlatform) is their one implementation.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string id { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
	}
}
