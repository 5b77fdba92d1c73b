namespace App.Battle2
{
    /// <summary>The hit-test shapes of AreaBounds.</summary>
    public enum EBoundsType
    {
        Circle,
        Sphere
    }
}
