// Stand-in for Unity's social service (sign-in and achievements): a local user who signs in at once, and
// achievement progress kept in memory for the scene.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        static LocalUser user = new LocalUser();
        static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser => user;

        /// <summary>Records the progress of a signed-in user; it fails for one who is not.</summary>
        public static void ReportProgress(string achievementID, double progressValue, Action<bool> callback)
        {
            if (user.authenticated) progress[achievementID] = Math.Max(progressValue, progress.GetValueOrDefault(achievementID));
            callback?.Invoke(user.authenticated);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            List<IAchievement> loaded = new List<IAchievement>();
            foreach (KeyValuePair<string, double> p in progress) loaded.Add(new Achievement { id = p.Key, percentCompleted = p.Value });
            callback(loaded.ToArray());
        }

        internal static void Clear()
        {
            user = new LocalUser();
            progress.Clear();
        }
    }
}
