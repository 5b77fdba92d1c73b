/// <summary>
/// The start bonus bought for the next battle: none, the better one or the best one. Saved as its
/// integral value.
/// </summary>
public enum EBattleStartType
{
    Normal,
    Better,
    Best
}
