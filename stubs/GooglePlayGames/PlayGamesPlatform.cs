// Stand-in for the Google Play Games client (GooglePlayGames): a sign-in and storage service that can't be had
// here. Sign-in succeeds; saved games, reported achievements and scores are kept as files in the data folder
// (GAME_DATA), so a save written to the cloud can be read back in a later run.
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        internal static PlayGamesPlatform instance;
        PlayGamesClientConfiguration configuration;

        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();
        public static void InitializeInstance(PlayGamesClientConfiguration config) => Instance.configuration = config;
        public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance);

        readonly User user = new User();
        public ILocalUser localUser => user;
        public void Authenticate(Action<bool> callback, bool silent) => user.Authenticate(callback);

        public ISavedGameClient SavedGame => configuration != null && configuration.savedGames && user.authenticated ? new SavedGameClient() : null;

        internal static string Folder
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "play-games");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        static Dictionary<string, T> Read<T>(string file)
        {
            var path = Path.Combine(Folder, file);
            return File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, T>>(File.ReadAllText(path)) : new Dictionary<string, T>();
        }

        static void Write<T>(string file, Dictionary<string, T> values) =>
            File.WriteAllText(Path.Combine(Folder, file), JsonConvert.SerializeObject(values, Formatting.Indented));

        /// <summary>Keeps the best score reported to each leaderboard.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated) { callback(false); return; }
            var scores = Read<long>("scores.json");
            if (!scores.TryGetValue(board, out var best) || score > best) scores[board] = score;
            Write("scores.json", scores);
            callback(true);
        }

        /// <summary>Progress of 100 unlocks the achievement.</summary>
        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            if (!user.authenticated) { callback(false); return; }
            var unlocked = Read<bool>("achievements.json");
            if (progress >= 100) unlocked[id] = true;
            Write("achievements.json", unlocked);
            callback(true);
        }

        public Achievement GetAchievement(string id) =>
            new Achievement { Id = id, IsUnlocked = Read<bool>("achievements.json").TryGetValue(id, out var u) && u };

        public void ShowLeaderboardUI()
        {
            foreach (var pair in Read<long>("scores.json")) Console.WriteLine($"leaderboard {pair.Key}: {pair.Value}");
        }

        public void ShowAchievementsUI()
        {
            foreach (var pair in Read<bool>("achievements.json")) Console.WriteLine($"achievement {pair.Key}: unlocked");
        }

        class User : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string userName => authenticated ? Environment.UserName : "";
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        internal bool savedGames;

        public class Builder
        {
            readonly PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration();
            public Builder EnableSavedGames()
            {
                configuration.savedGames = true;
                return this;
            }
            public PlayGamesClientConfiguration Build() => configuration;
        }
    }

    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

    public class Achievement
    {
        public string Id;
        public bool IsUnlocked;
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    using System.Text;

    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

    public enum SavedGameRequestStatus { Success, TimeoutError, AuthenticationError, BadInputError, InternalError }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
        string Description { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }

    public struct SavedGameMetadataUpdate
    {
        internal string description;

        public class Builder
        {
            string description;
            public Builder WithUpdatedDescription(string text)
            {
                description = text;
                return this;
            }
            public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate { description = description };
        }
    }

    /// <summary>Each saved game is a file in the data folder; an absent one opens as empty.</summary>
    class SavedGameClient : ISavedGameClient
    {
        class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
            public string Description { get; set; }
        }

        static string PathOf(string filename) => Path.Combine(PlayGamesPlatform.Folder, filename + ".save");

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var description = File.Exists(PathOf(filename) + ".txt") ? File.ReadAllText(PathOf(filename) + ".txt") : "";
            callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename, Description = description });
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            File.WriteAllBytes(PathOf(metadata.Filename), updatedBinaryData);
            File.WriteAllText(PathOf(metadata.Filename) + ".txt", updateForMetadata.description ?? "");
            callback(SavedGameRequestStatus.Success, new Metadata { Filename = metadata.Filename, Description = updateForMetadata.description });
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            var path = PathOf(metadata.Filename);
            completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : Encoding.UTF8.GetBytes(""));
        }
    }
}
