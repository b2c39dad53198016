// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): Authenticate signs in a local player
// at once (id = the machine's user name); scores (best per leaderboard) and achievements are kept in memory for
// the run; the leaderboard and achievement screens are written to the log. Each InitializeInstance (each start of
// the game) begins signed out. Achievements exist only once defined with DefineAchievements (the stand-in's Play
// Console); reporting progress of an unknown one fails. Saved games: see SavedGame.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		internal bool savedGames;

		public class Builder
		{
			bool savedGames;
			public Builder EnableSavedGames() { savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { savedGames = savedGames }; }
		}
	}

	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted;
			public bool completed { get { return percentCompleted >= 100; } }
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string id { get { return authenticated ? Environment.UserName : ""; } }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Play Games: signed in as " + id);
				callback(true);
			}
		}

		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		static PlayGamesPlatform instance;

		readonly LocalUser user = new LocalUser();
		internal readonly bool savedGamesEnabled;
		ISavedGameClient savedGame;

		PlayGamesPlatform(PlayGamesClientConfiguration config) { savedGamesEnabled = config.savedGames; }

		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform(new PlayGamesClientConfiguration())); } }
		public static void InitializeInstance(PlayGamesClientConfiguration config) { instance = new PlayGamesPlatform(config); }
		public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

		/// <summary>Sets up the achievements the game has (as the Play Console would), not yet unlocked.</summary>
		public static void DefineAchievements(params string[] ids)
		{
			foreach (string id in ids) if (!achievements.ContainsKey(id)) achievements[id] = new Achievement { id = id };
		}

		public ILocalUser localUser { get { return user; } }
		public bool IsAuthenticated() { return user.authenticated; }
		public void SignOut() { user.authenticated = false; }
		public ISavedGameClient SavedGame { get { return savedGame ?? (savedGame = new SavedGameClient(this)); } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated) { long old; if (!scores.TryGetValue(board, out old) || score > old) scores[board] = score; }
			callback(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Achievement a = null;
			bool ok = user.authenticated && achievements.TryGetValue(achievementID, out a);
			if (ok && progress > a.percentCompleted) a.percentCompleted = progress;
			callback(ok);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(user.authenticated ? achievements.Values.Select(a => new Achievement { id = a.id, percentCompleted = a.percentCompleted }).ToArray() : new IAchievement[0]);
		}

		public void ShowLeaderboardUI()
		{
			if (scores.Count == 0) Debug.Log("Leaderboards: no scores");
			foreach (string board in scores.Keys) ShowLeaderboardUI(board);
		}

		public void ShowLeaderboardUI(string board)
		{
			long score;
			Debug.Log("Leaderboard " + board + ": " + (scores.TryGetValue(board, out score) ? score.ToString() : "no score"));
		}

		public void ShowAchievementsUI()
		{
			if (achievements.Count == 0) Debug.Log("Achievements: none");
			foreach (var a in achievements.Values) Debug.Log("Achievement " + a.id + ": " + (a.completed ? "unlocked" : "locked"));
		}
	}
}
