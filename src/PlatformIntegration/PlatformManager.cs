using UnityEngine;
using UnityEngine.Advertisements;

namespace PlatformIntegration
{
    /// <summary>
    /// The scene's link to the platform services set up in its PlatformData: sign-in and
    /// achievements, and reward video ads.
    /// </summary>
    public class PlatformManager : MonoBehaviour
    {
        public PlatformData platformData;

        private static PlatformManager instance;

        private void Awake()
        {
            instance = this;

            if (platformData.enableSocial)
            {
                Social.localUser.Authenticate(success => Debug.Log("Signed in: " + success));
            }
        }

        public static bool CanShowRewardVideoAd()
        {
            return instance && instance.platformData.enableAds && Advertisement.IsReady(instance.platformData.rewardVideoId);
        }

        public static void ShowRewardVideoAd(ShowOptions options)
        {
            if (instance)
            {
                Advertisement.Show(instance.platformData.rewardVideoId, options);
            }
        }

        /// <summary>
        /// Reports every achievement of this type whose target the value has reached.
        /// </summary>
        public static void PostAchievement(AchievementType type, int value)
        {
            if (!instance || !instance.platformData.enableSocial || !Social.localUser.authenticated)
                return;

            foreach (PlatformAchievements achievement in instance.platformData.achievements)
            {
                if (achievement.type == type && value >= achievement.targetValue)
                {
                    Social.ReportProgress(achievement.identifier, 100, success => { });
                }
            }
        }
    }
}
