/*
 * Stores project-wide platform settings as an editor-created asset: on/off flags for the social,
 * ads, in-app purchase and analytics features, arrays of achievement, leaderboard and purchase
 * assets, and per-platform identifier strings. It holds data only.
 */
using UnityEngine;

namespace PlatformIntegration
{
    /// <summary>
    /// order = 2 lists this entry after the Leaderboard (1) and InAppPurchase (0) entries in the
    /// create menu.
    /// </summary>
    [CreateAssetMenu(fileName = "PlatformData", menuName = "Platform Integration/PlatformData", order = 2)]
    public class PlatformData : ScriptableObject
    {
        [Header("General Settings")]
        public bool enableSocial;
        public bool enableAds;
        public bool enableIap;
        public bool enableAnalytics;

        [Header("Data Containers")]
        public PlatformAchievements[] achievements;
        public PlatformLeaderboard[] Leaderboards;
        public PlatformPurchase[] Purchases;

        [Header("Social Settings")]
        public string androidId;
        public string appleId;

        [Header("Ad Settings")]
        public string adMobAndroid;
        public string adMobIos;
        public string bannerAndroid;
        public string bannerIos;
        public string interstitialAndroid;
        public string interstitialIos;
        public string rewardVideoId;
    }
}
