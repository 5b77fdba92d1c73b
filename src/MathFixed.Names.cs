using System;

/// <summary>
/// The other names the code calls MathFixed's helpers by: the obfuscated EQ set and the named
/// MathUtil, FixedMath and CommonMath sets (aliases in Aliases.cs). Each forwards to the helper
/// above it; Exp is the one helper MathFixed lacked.
/// </summary>
public static partial class MathFixed
{
    public static FixedPoint Pi { get { return PI; } }

    public static int ToInt(FixedPoint nNumber) { return RoundToInt(nNumber); }
    public static int Floor(FixedPoint nNumber) { return FloorToInt(nNumber); }
    public static FixedPoint Smooth(FixedPoint nFrom, FixedPoint nTo, FixedPoint nValue) { return InverseLerp(nFrom, nTo, nValue); }

    /// <summary>
    /// e raised to a fixed point number. Like Pow it goes through double.
    /// </summary>
    public static FixedPoint Exp(FixedPoint nNumber)
    {
        return (FixedPoint)Math.Exp(nNumber.ToDouble());
    }
}
