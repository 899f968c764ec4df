/*
 * Editor-created asset that pairs a leaderboard's tag with its identifier string, holding data
 * only.
 */
using UnityEngine;

namespace PlatformIntegration
{
    [CreateAssetMenu(fileName = "Leaderboard", menuName = "Platform Integration/Leaderboard", order = 1)]
    public class PlatformLeaderboard : ScriptableObject
    {
        public string tag;
        public string identifier;
    }
}
