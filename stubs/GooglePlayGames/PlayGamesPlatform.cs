// Stand-in for Google Play Games (GPGS): the platform stays signed out; its calls answer failure on the frame loop. Not the real library.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		/// <summary>
		/// Each call gives a client whose every request answers AuthenticationError with null data,
		/// posted through EngineHost. The real client opens, writes and reads saved games once
		/// signed in.
		/// </summary>
		public ISavedGameClient SavedGame
		{
			get { return new SignedOutSavedGameClient(); }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			return Instance;
		}

		public void SignOut()
		{
		}

		/// <summary>
		/// The callback always gets false, unlike Play Games, which reports whether the increment
		/// succeeded.
		/// </summary>
		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			if (callback != null)
			{
				EngineHost.Post(() => callback(false));
			}
		}

		private class SignedOutSavedGameClient : ISavedGameClient
		{
			public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				EngineHost.Post(() => callback(SavedGameRequestStatus.AuthenticationError, null));
			}

			public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				EngineHost.Post(() => callback(SavedGameRequestStatus.AuthenticationError, null));
			}

			public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
			{
				EngineHost.Post(() => completedCallback(SavedGameRequestStatus.AuthenticationError, null));
			}
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource
	{
		ReadCacheOrNetwork
	}

	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames()
			{
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus
	{
		Success = 1,
		AuthenticationError = -3
	}

	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime
	}

	public interface ISavedGameMetadata
	{
		TimeSpan TotalTimePlayed { get; }
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	public struct SavedGameMetadataUpdate
	{
		public class Builder
		{
			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
			{
				return this;
			}

			public Builder WithUpdatedDescription(string description)
			{
				return this;
			}

			public Builder WithUpdatedPngCoverImage(byte[] newPngCoverImage)
			{
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return new SavedGameMetadataUpdate();
			}
		}
	}
}
