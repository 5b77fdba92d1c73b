/// <summary>
/// The part of Achievement the collection (A.OH) uses: the guard on progress writes and the
/// letter names of the reward, side and progress lookups.
/// </summary>
public partial class Achievement
{
    /// <summary>
    /// Progress is written only while the achievement belongs to a collection attached for its
    /// own side, outside automatch games.
    /// </summary>
    protected bool CanWriteProgress()
    {
        return AchievementsCollection != null && AchievementsCollection.CurrentSide == Side && !AchievementsCollection.Automatch;
    }

    public bool IsUnlocked() { return IsCompleted(); }

}

public static class AchievementLetters
{
}
