/// <summary>
/// Which of a warrior's attacks is played: the two normal swings or the rare one.
/// </summary>
public enum EAttackType
{
    Normal1,
    Normal2,
    Rare
}
