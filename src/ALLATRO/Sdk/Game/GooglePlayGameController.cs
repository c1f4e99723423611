/*
 * Wraps the Google Play Games plugin in one persistent MonoBehaviour so game code can sign in,
 * report achievements and scores, open the platform UIs, and save or load one binary blob in a
 * single cloud slot. Each public action first checks Social.localUser.authenticated and does
 * nothing otherwise, except ShowAchievement, which tries a login first. Saving and loading run as
 * callback chains: open the slot with longest-playtime conflict resolution, then commit or read,
 * then report to the caller. The isSaving and isLoading flags block overlapping requests, and
 * played time is carried from a load to the next save through totalPlayedTime and startTime.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;

namespace ALLATRO.Sdk.Game
{
    using Social = UnityEngine.Social;
    public class GooglePlayGameController : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; other components reach the controller through it.
        /// </summary>
        public static GooglePlayGameController Instance;

        public bool IsAuthenticated
        {
            get { return Social.localUser.authenticated; }
        }
        /// <summary>
        /// Name of the one saved-game slot that both SaveGameData and LoadGameData open.
        /// </summary>
        private const string autoSaveFileName = "AutoSave";

        /// <summary>
        /// Filled by CaptureScreenshot just before each commit and attached as the save's cover
        /// image.
        /// </summary>
        private Texture2D screenShot;
        /// <summary>
        /// Played time read from the slot on the last successful open for read; zero until then.
        /// </summary>
        private TimeSpan totalPlayedTime;
        /// <summary>
        /// Start of the current session clock; set at construction and reset after a successful
        /// read, so a save writes totalPlayedTime plus the time elapsed since this moment.
        /// </summary>
        private DateTime startTime = DateTime.Now;

        /// <summary>
        /// Blocks a second save while one is in progress; cleared on every path that ends the save
        /// chain, either an open failure or the commit result.
        /// </summary>
        private bool isSaving = false;
        private bool isLoading = false;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            // The first instance becomes the singleton; any later one removes this component.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(this);
            }
        }

        /// <summary>
        /// Starts authentication only when not signed in; if the user is already authenticated, the
        /// callback is never invoked.
        /// </summary>
        public void Login(UnityAction<bool> callback = null)
        {
            if (Social.localUser.authenticated == false)
            {
                Social.localUser.Authenticate(success =>
                {
                    if (callback != null)
                        callback(success);
                });
            }
        }

        public void Logout()
        {
            if (Social.localUser.authenticated == true)
            {
                PlayGamesPlatform.Instance.SignOut();
            }
        }

        /// <summary>
        /// percentProgress is passed to Social.ReportProgress unchanged; when not signed in nothing
        /// is sent and callback is not called.
        /// </summary>
        public void UnlockAchievement(string achievementId, float percentProgress, UnityAction<bool> callback = null)
        {
            if (Social.localUser.authenticated == true)
            {
                Social.ReportProgress(achievementId, percentProgress, success =>
                {
                    if (callback != null)
                        callback(success);
                });
            }
        }

        /// <summary>
        /// Goes through PlayGamesPlatform directly rather than Social; follows the same signed-in
        /// rule as the other report methods.
        /// </summary>
        public void IncrementAchievement(string achievementId, int steps, UnityAction<bool> callback = null)
        {
            if (Social.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.IncrementAchievement(achievementId, steps, success =>
                {
                    if (callback != null)
                        callback(success);
                });
            }
        }

        /// <summary>
        /// The value passed as achievementId is used as the leaderboard id for Social.ReportScore.
        /// </summary>
        public void PostScore(string achievementId, int score, UnityAction<bool> callback = null)
        {
            if (Social.localUser.authenticated == true)
            {
                Social.ReportScore(score, achievementId, success =>
                {
                    if (callback != null)
                        callback(success);
                });
            }
        }

        /// <summary>
        /// When not signed in, it logs in and calls itself again on success so the UI opens
        /// afterwards; on failure a dialog asks the user to log in.
        /// </summary>
        public void ShowAchievement()
        {
            if (Social.localUser.authenticated == true)
            {
                Social.ShowAchievementsUI();
            }
            else
            {
                Login(success =>
                {
                    if (success == true)
                    {
                        ShowAchievement();
                    }
                    else
                    {
                        DialogBehaviour.Instance.ShowDialog("MESSAGE", "Please login your google account!");
                    }
                });
            }
        }

        /// <summary>
        /// Unlike ShowAchievement, this does nothing when not signed in.
        /// </summary>
        public void ShowLeaderboard()
        {
            if (Social.localUser.authenticated == true)
            {
                Social.ShowLeaderboardUI();
            }
        }

        /// <summary>
        /// Returns without calling callback when not signed in or when a save is already running.
        /// Otherwise the flag is set before the asynchronous open and cleared in
        /// OnSavedGameOpenedForWrite or OnSavedGameWritten.
        /// </summary>
        public void SaveGameData(byte[] saveData, UnityAction<bool> callback = null)
        {
            if (Social.localUser.authenticated == true && isSaving == false)
            {
                isSaving = true;

                ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
                // ReadCacheOrNetwork allows the cached copy; conflicts keep the version with the
                // longest playtime, which is why each save writes an updated played time.
                savedGameClient.OpenWithAutomaticConflictResolution(autoSaveFileName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
                {
                    OnSavedGameOpenedForWrite(status, game, saveData, callback);
                });
            }
        }

        /// <summary>
        /// Mirrors SaveGameData for reading: callback gets the bytes, or null on failure, and is
        /// not called when not signed in or while a load is running.
        /// </summary>
        public void LoadGameData(UnityAction<byte[]> callback)
        {
            if (Social.localUser.authenticated == true && isLoading == false)
            {
                isLoading = true;

                ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
                savedGameClient.OpenWithAutomaticConflictResolution(autoSaveFileName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
                {
                    OnSavedGameOpenedForRead(status, game, callback);
                });
            }
        }

        /// <summary>
        /// Builds a configuration with saved games enabled, installs it, and activates Play Games
        /// as the Social platform; the saved-game calls above rely on that configuration.
        /// </summary>
        private void Init()
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                    .EnableSavedGames()
                    .Build();

            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
        }

        /// <summary>
        /// Copies the full screen from the current render target into a new texture; Apply commits
        /// the read pixels before EncodeToPNG uses them.
        /// </summary>
        private void CaptureScreenshot()
        {
            screenShot = new Texture2D(Screen.width, Screen.height);
            screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            screenShot.Apply();
        }

        #region CALLBACK
        private void OnSavedGameOpenedForWrite(SavedGameRequestStatus status, ISavedGameMetadata game, byte[] saveData, UnityAction<bool> callback)
        {
            if (status == SavedGameRequestStatus.Success)
            {
                CaptureScreenshot();

                // Example: a load reported 2 h played and 30 min have passed since the read, so
                // this save records 2 h 30 min.
                TimeSpan currentTotalTime = totalPlayedTime.Add(DateTime.Now.Subtract(startTime));

                ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                builder = builder
                        .WithUpdatedPlayedTime(currentTotalTime)
                        .WithUpdatedDescription("Saved game at " + DateTime.Now);

                if (screenShot != null)
                {
                    byte[] pngData = screenShot.EncodeToPNG();
                    builder = builder.WithUpdatedPngCoverImage(pngData);
                }

                SavedGameMetadataUpdate updatedMetadata = builder.Build();

                // The chain continues in OnSavedGameWritten, which reports the result and clears
                // isSaving.
                savedGameClient.CommitUpdate(game, updatedMetadata, saveData, (commitStatus, commitGame) =>
                {
                    OnSavedGameWritten(commitStatus, commitGame, callback);
                });
            }
            else
            {
                // The open failed, so report false and release the guard so a later save can run.
                if (callback != null)
                    callback(false);

                isSaving = false;
                Debug.Log("Open saved game for Write fail " + status);
            }
        }

        private void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game, UnityAction<bool> callback)
        {
            if (status == SavedGameRequestStatus.Success)
            {
                if (callback != null)
                    callback(true);

                Debug.Log("Game saved");
            }
            else
            {
                if (callback != null)
                    callback(false);

                Debug.Log("Game saving fail " + status);
            }

            isSaving = false;
        }

        private void OnSavedGameOpenedForRead(SavedGameRequestStatus status, ISavedGameMetadata game, UnityAction<byte[]> callback)
        {
            if (status == SavedGameRequestStatus.Success)
            {
                // Keeps the slot's played time so the next save adds this session to it.
                totalPlayedTime = game.TotalTimePlayed;

                ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
                savedGameClient.ReadBinaryData(game, (readStatus, data) =>
                {
                    OnSavedGameDataRead(readStatus, data, callback);
                });
            }
            else
            {
                if (callback != null)
                    callback(null);

                isLoading = false;
                Debug.Log("Open saved game for Read fail " + status);
            }
        }

        private void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data, UnityAction<byte[]> callback)
        {
            if (status == SavedGameRequestStatus.Success)
            {
                // The session clock restarts only after a successful read, pairing with
                // totalPlayedTime set when the slot was opened.
                startTime = DateTime.Now;

                if (callback != null)
                    callback(data);
            }
            else
            {
                if (callback != null)
                    callback(null);
                Debug.Log("Load game data error " + status);
            }

            // Cleared on both outcomes so the next LoadGameData is accepted.
            isLoading = false;
        }
        #endregion
    }
}
