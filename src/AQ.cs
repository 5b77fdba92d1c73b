/// <summary>
/// Fixed-point rectangle, built from a corner and a size (Zone.cs, A/ShopHelper.cs, A/BK.cs) and
/// kept as its four edges: C left, D right, E top, F bottom. ClickArea (App.Battle2) is the same
/// type (alias in Aliases.cs).
/// </summary>
public class AQ
{
    public FixedPoint C;
    public FixedPoint D;
    public FixedPoint E;
    public FixedPoint F;

    public AQ(FixedPoint x, FixedPoint y, FixedPoint width, FixedPoint height)
    {
        C = x;
        D = x + width;
        E = y;
        F = y + height;
    }

    public AQ(AQ other)
    {
        C = other.C;
        D = other.D;
        E = other.E;
        F = other.F;
    }

    public static AQ FromRect(FixedPoint x, FixedPoint y, FixedPoint width, FixedPoint height)
    {
        return new AQ(x, y, width, height);
    }

}

public static class AQExtensions
{
    /// <summary>
    /// Whether the point lies inside, edges included. Mirrored rectangles (A/ShopHelper.cs flips
    /// C and D from the right screen edge) count the same as the unmirrored ones.
    /// </summary>
    public static bool C(this AQ rect, FixedVector2 p)
    {
        return p.x >= MathFixed.Min(rect.C, rect.D) && p.x <= MathFixed.Max(rect.C, rect.D)
            && p.y >= MathFixed.Min(rect.E, rect.F) && p.y <= MathFixed.Max(rect.E, rect.F);
    }
}
