// Stand-in for the App42 cloud SDK (game server + sign-in service).
// Users and scores live in memory for the life of the process; callbacks run
// on the caller's thread, before the call returns.
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public interface App42CallBack
    {
        void OnSuccess(object response);
        void OnException(Exception exception);
    }

    public class App42Exception : Exception
    {
        public int HttpErrorCode { get; private set; }
        public int AppErrorCode { get; private set; }

        public App42Exception(string message, int httpErrorCode, int appErrorCode) : base(message)
        {
            HttpErrorCode = httpErrorCode;
            AppErrorCode = appErrorCode;
        }
    }

    public static class App42API
    {
        public static string ApiKey { get; private set; }
        public static string SecretKey { get; private set; }

        /// <summary>
        /// The keys are only stored and no service here checks them, whereas the App42 cloud
        /// refuses calls made with keys it does not recognise.
        /// </summary>
        public static void Initialize(string apiKey, string secretKey)
        {
            ApiKey = apiKey;
            SecretKey = secretKey;
        }

        public static UserService BuildUserService() { return new UserService(); }

        public static ScoreBoardService BuildScoreBoardService() { return new ScoreBoardService(); }
    }

    public static class App42Log
    {
        private static bool debug;

        public static void SetDebug(bool isDebug) { debug = isDebug; }

        public static void Console(string message)
        {
            if (debug) System.Console.WriteLine("App42Log: " + message);
        }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.user
{
    public class User
    {
        public string userName;
        public string password;
        public string email;

        public override string ToString() { return "User: " + userName + ", " + email; }
    }

    public class UserService
    {
        // Shared by every UserService of the process.
        private static readonly Dictionary<string, User> users = new Dictionary<string, User>();

        public void CreateUser(string userName, string password, string email, App42CallBack callback)
        {
            if (users.ContainsKey(userName))
            {
                callback.OnException(new App42Exception("User with the name '" + userName + "' already exists.", 400, 2001));
                return;
            }
            users[userName] = new User { userName = userName, password = password, email = email };
            callback.OnSuccess(new User { userName = userName, password = password, email = email });
        }

        public void Authenticate(string userName, string password, App42CallBack callback)
        {
            User user;
            if (!users.TryGetValue(userName, out user))
            {
                callback.OnException(new App42Exception("User '" + userName + "' does not exist.", 404, 2002));
                return;
            }
            if (user.password != password)
            {
                callback.OnException(new App42Exception("UserName/Password did not match. Authentication failed.", 401, 2003));
                return;
            }
            // Hands back the stored User object itself, so a change the caller makes to it alters
            // the saved account, password included; the App42 SDK builds a new User from the
            // server's answer instead.
            callback.OnSuccess(user);
        }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.game
{
    // Only declared by the game, never called.
    public class GameService { }

    public class Game
    {
        private readonly string name;
        private readonly IList<Score> scoreList;

        public Game(string name, IList<Score> scoreList)
        {
            this.name = name;
            this.scoreList = scoreList;
        }

        public string GetName() { return name; }

        public IList<Score> GetScoreList() { return scoreList; }

        public class Score
        {
            private readonly string userName;
            private readonly int rank;
            private readonly double value;
            private readonly string scoreId;
            private readonly DateTime createdOn;

            public Score(string userName, int rank, double value, string scoreId, DateTime createdOn)
            {
                this.userName = userName;
                this.rank = rank;
                this.value = value;
                this.scoreId = scoreId;
                this.createdOn = createdOn;
            }

            public string GetUserName() { return userName; }
            public int GetRank() { return rank; }
            public double GetValue() { return value; }
            public string GetScoreId() { return scoreId; }
            public DateTime GetCreatedOn() { return createdOn; }
        }
    }

    public class ScoreBoardService
    {
        private class Entry
        {
            public string Game;
            public string UserName;
            public double Value;
            public string Id;
            public DateTime CreatedOn;
        }

        // Shared by every ScoreBoardService of the process, in the order saved.
        private static readonly List<Entry> scores = new List<Entry>();

        public void SaveUserScore(string gameName, string userName, double gameScore, App42CallBack callback)
        {
            var entry = new Entry { Game = gameName, UserName = userName, Value = gameScore, Id = Guid.NewGuid().ToString("N"), CreatedOn = DateTime.Now };
            scores.Add(entry);
            callback.OnSuccess(new Game(gameName, new List<Game.Score> { new Game.Score(userName, 0, gameScore, entry.Id, entry.CreatedOn) }));
        }

        public void GetTopNRankers(string gameName, int max, App42CallBack callback)
        {
            Top(gameName, DateTime.MinValue, DateTime.MaxValue, max, callback);
        }

        public void GetTopNRankers(string gameName, DateTime startDate, DateTime endDate, int max, App42CallBack callback)
        {
            Top(gameName, startDate, endDate, max, callback);
        }

        public void GetUserRanking(string gameName, string userName, App42CallBack callback)
        {
            var best = BestPerUser(gameName, DateTime.MinValue, DateTime.MaxValue);
            int index = best.FindIndex(e => e.UserName == userName);
            if (index < 0)
            {
                callback.OnException(new App42Exception("Scores for the user '" + userName + "' for the game '" + gameName + "' do not exist.", 404, 3002));
                return;
            }
            callback.OnSuccess(new Game(gameName, new List<Game.Score> { ToScore(best[index], index + 1) }));
        }

        private void Top(string gameName, DateTime startDate, DateTime endDate, int max, App42CallBack callback)
        {
            var best = BestPerUser(gameName, startDate, endDate).Take(Math.Max(max, 0)).ToList();
            if (best.Count == 0)
            {
                callback.OnException(new App42Exception("Scores for the game '" + gameName + "' do not exist.", 404, 3002));
                return;
            }
            callback.OnSuccess(new Game(gameName, best.Select((e, i) => ToScore(e, i + 1)).ToList()));
        }

        // Each user's best score in the window, best first; ties go to the earlier score.
        private static List<Entry> BestPerUser(string gameName, DateTime startDate, DateTime endDate)
        {
            var ordered = scores
                .Where(e => e.Game == gameName && e.CreatedOn >= startDate && e.CreatedOn <= endDate)
                .Select((e, i) => new { e, i })
                .OrderByDescending(x => x.e.Value).ThenBy(x => x.e.CreatedOn).ThenBy(x => x.i)
                .Select(x => x.e);
            return ordered.GroupBy(e => e.UserName).Select(g => g.First()).ToList();
        }

        private static Game.Score ToScore(Entry e, int rank)
        {
            return new Game.Score(e.UserName, rank, e.Value, e.Id, e.CreatedOn);
        }
    }
}

namespace com.shephertz.app42.csharp.unity
{
    // The game imports this namespace; nothing in it is used.
    internal static class App42Unity { }
}
