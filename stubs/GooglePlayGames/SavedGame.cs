// Stand-in for Play Games saved games (GooglePlayGames.BasicApi.SavedGame): each slot is a file under
// Application.persistentDataPath/SavedGames, so a cloud save is there on the next run; every callback is called at
// once, with Success when the player is signed in (AuthenticationError otherwise). A slot never written reads as
// empty data.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// The real plugin's enum also has TimeoutError and BadInputError, which this stub never
	/// returns.
	/// </summary>
	public enum SavedGameRequestStatus { Success, InternalError, AuthenticationError }
	public enum ConflictResolutionStrategy { UseLongestPlaytime }

	/// <summary>
	/// Empty here; the real interface exposes the slot's filename, description and played time.
	/// </summary>
	public interface ISavedGameMetadata { }

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	public struct SavedGameMetadataUpdate
	{
		internal string description;

		public class Builder
		{
			SavedGameMetadataUpdate update;
			/// <summary>
			/// The played time is dropped here, while the real builder keeps it in the update.
			/// </summary>
			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) { return this; }
			public Builder WithUpdatedDescription(string description) { update.description = description; return this; }
			public SavedGameMetadataUpdate Build() { return update; }
		}
	}

	class SavedGameMetadata : ISavedGameMetadata
	{
		public string path;
	}

	class SavedGameClient : ISavedGameClient
	{
		readonly PlayGamesPlatform platform;
		public SavedGameClient(PlayGamesPlatform platform) { this.platform = platform; }

		SavedGameRequestStatus Status()
		{
			if (!platform.savedGamesEnabled) return SavedGameRequestStatus.InternalError;
			return platform.IsAuthenticated() ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError;
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			var status = Status();
			callback(status, status == SavedGameRequestStatus.Success ? new SavedGameMetadata { path = Path.Combine(Application.persistentDataPath, "SavedGames", filename) } : null);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			var status = Status();
			var game = (SavedGameMetadata)metadata;
			if (status == SavedGameRequestStatus.Success)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(game.path));
				File.WriteAllBytes(game.path, updatedBinaryData);
				Debug.Log("Play Games: saved game " + Path.GetFileName(game.path) + " written (" + updateForMetadata.description + ")");
			}
			callback(status, game);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			var status = Status();
			var game = (SavedGameMetadata)metadata;
			byte[] data = status == SavedGameRequestStatus.Success && File.Exists(game.path) ? File.ReadAllBytes(game.path) : new byte[0];
			completedCallback(status, status == SavedGameRequestStatus.Success ? data : null);
		}
	}
}
