namespace PlatformIntegration
{
    /// <summary>
    /// What an achievement counts; PostAchievement reports the achievements of one type.
    /// </summary>
    public enum AchievementType
    {
        CharacterUnlock
    }
}
