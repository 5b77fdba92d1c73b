using System;

/// <summary>
/// The other names the code calls MathFixed's helpers by: the obfuscated EQ set and the named
/// MathUtil, FixedMath and CommonMath sets (aliases in Aliases.cs). Each forwards to the helper
/// above it; Exp is the one helper MathFixed lacked.
/// </summary>
public static partial class MathFixed
{
    public static FixedPoint Pi { get { return PI; } }
    public static FixedPoint cmq { get { return PI; } }
    public static FixedPoint cmr { get { return Rad2Deg; } }
    public static FixedPoint cms { get { return Deg2Rad; } }

    public static FixedPoint C(FixedPoint a, FixedPoint b) { return Max(a, b); }
    public static FixedPoint C(FixedPoint nNumber) { return Sqrt(nNumber); }
    public static FixedPoint D(FixedPoint a, FixedPoint b) { return Min(a, b); }
    public static int D(FixedPoint nNumber) { return CeilToInt(nNumber); }
    public static int E(FixedPoint nNumber) { return RoundToInt(nNumber); }
    public static FixedPoint E(FixedPoint nNumber, FixedPoint nPower) { return Pow(nNumber, nPower); }
    public static FixedPoint E(FixedPoint nNumber, FixedPoint nMin, FixedPoint nMax) { return Clamp(nNumber, nMin, nMax); }
    public static FixedPoint F(FixedPoint nFrom, FixedPoint nTo, FixedPoint nAmount) { return Lerp(nFrom, nTo, nAmount); }
    public static FixedPoint F(FixedPoint nNumber, FixedPoint nMaximum) { return Repeat(nNumber, nMaximum); }
    public static FixedPoint G(FixedPoint nAngle) { return Sin(nAngle); }
    public static FixedPoint G(FixedPoint y, FixedPoint x) { return Atan2(y, x); }
    public static FixedPoint H(FixedPoint nAngle) { return Cos(nAngle); }
    public static FixedPoint I(FixedPoint nNumber) { return Abs(nNumber); }
    public static FixedPoint J(FixedPoint nFrom, FixedPoint nTo, FixedPoint nValue) { return InverseLerp(nFrom, nTo, nValue); }
    public static FixedPoint K(FixedPoint nFrom, FixedPoint nTo, FixedPoint nAmount) { return LerpAngle(nFrom, nTo, nAmount); }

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
