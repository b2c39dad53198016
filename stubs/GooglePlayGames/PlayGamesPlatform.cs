// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): Authenticate signs in a local player
// at once (id = the machine's user name); scores (best per leaderboard) are kept in memory for
// the run; the leaderboard and achievement screens are written to the log. Each InitializeInstance (each start of
// the game) begins signed out. No achievement is set up for this game here (its ids are placeholders), so none
// loads and reporting progress fails. Saved games: see SavedGame.cs.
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
		static PlayGamesPlatform instance;

		readonly LocalUser user = new LocalUser();
		internal readonly bool savedGamesEnabled;
		ISavedGameClient savedGame;

		PlayGamesPlatform(PlayGamesClientConfiguration config) { savedGamesEnabled = config.savedGames; }

		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform(new PlayGamesClientConfiguration())); } }
		public static void InitializeInstance(PlayGamesClientConfiguration config) { instance = new PlayGamesPlatform(config); }
		public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

		public ILocalUser localUser { get { return user; } }
		public bool IsAuthenticated() { return user.authenticated; }
		public void SignOut() { user.authenticated = false; }
		public ISavedGameClient SavedGame { get { return savedGame ?? (savedGame = new SavedGameClient(this)); } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated) { long old; if (!scores.TryGetValue(board, out old) || score > old) scores[board] = score; }
			callback(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }

		public void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }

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
			Debug.Log("Achievements: none");
		}
	}
}
