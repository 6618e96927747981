// Stand-ins for the sign-in and leaderboard service (Social, GooglePlayGames) and the ad service
// (UnityEngine.Advertisements), which are not on these machines. Sign-in succeeds, a reported score
// is kept under its board's id for this run, and the "video" ad is ready and only printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Social
    {
        internal static readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        public static SocialPlatforms.LocalUser localUser { get; } = new SocialPlatforms.LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.ContainsKey(board))
                boards[board] = new List<long>();
            boards[board].Add(score);
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public void Authenticate(Action<bool> callback) => callback(true);
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => placementId == "video";

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad: " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();
        public static void Activate() { }

        /// <summary>Prints the board, best first.</summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            Console.WriteLine("leaderboard " + leaderboardId + ":");
            foreach (var score in UnityEngine.Social.boards.GetValueOrDefault(leaderboardId, new List<long>()).OrderDescending())
                Console.WriteLine(score);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder RequireGooglePlus() => this;
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}
