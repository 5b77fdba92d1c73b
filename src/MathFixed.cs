using System;
using UnityEngine;

/// <summary>
/// Fixed-point counterparts of the UnityEngine.Mathf helpers. Trig, Pow and the constants go
/// through double and are converted back, so only Sqrt and the rounding and clamping helpers stay
/// on the raw integer value.
/// </summary>
public static partial class MathFixed
{
    #region Constants

    /// <summary>
    /// Pi value as a FixedPoint number.
    /// </summary>
    public static readonly FixedPoint PI = (FixedPoint)Mathf.PI;

    /// <summary>
    /// Value representing 1 Radian in degrees as a FixedPoint number.
    /// </summary>
    public static readonly FixedPoint Rad2Deg = (FixedPoint)Mathf.Rad2Deg;

    /// <summary>
    /// Value representing 1 Degree in radians as a FixedPoint number.
    /// </summary>
    public static readonly FixedPoint Deg2Rad = (FixedPoint)Mathf.Deg2Rad;

    #endregion

    #region Methods

    /// <summary>
    /// Get the maximum of a and b.
    /// </summary>
    /// <param name="a">The a value in a vs b comparision.</param>
    /// <param name="b">The b value in an a vs b comparision.</param>
    /// <returns>a if a is greater than b; Otherwise b.</returns>
    public static FixedPoint Max(FixedPoint a, FixedPoint b)
    {
        return a > b ? a : b;
    }

    /// <summary>
    /// Get the minimum of a and b.
    /// </summary>
    /// <param name="a">The a value in a vs b comparision.</param>
    /// <param name="b">The b value in an a vs b comparision.</param>
    /// <returns>a if a is less than b; Otherwise b.</returns>
    public static FixedPoint Min(FixedPoint a, FixedPoint b)
    {
        return a < b ? a : b;
    }

    /// <summary>
    /// Retrieves the square root of a fixed point number. This one is determanistic but uses base .Net 
    /// (UnityEngine.Mathf.Sqrt is basicaly a call to System.Math.Sqrt with an awesome extension method ToDouble())
    /// </summary>
    /// <param name="nNumber">The fixed point number the results are based on.</param>
    /// <returns>The results of the square root algorithm.</returns>
    public static FixedPoint Sqrt(FixedPoint nNumber)
    {
        // The integer square root of the raw value is shifted left by half the fractional shift,
        // because sqrt(raw * 2^S) equals sqrt(raw) * 2^(S/2). Any fraction is truncated before the
        // shift, so low bits of precision are lost.
        return new FixedPoint((int)System.Math.Sqrt(nNumber.m_nRawValue) << FixedPoint.HALF_SHIFT_AMOUNT, true);
    }

    /// <summary>
    /// Rounds a fixed point number downwards (i.e. 5.6 - > 5)
    /// </summary>
    /// <param name="nNumber">The number to be Floored.</param>
    /// <returns>The rusults of the floored number.</returns>
    public static int FloorToInt(FixedPoint nNumber)
    {
        // Relies on ToInt truncating toward negative infinity. If ToInt truncates toward zero,
        // negative numbers round up instead.
        return nNumber.ToInt();
    }

    /// <summary>
    /// Rounds a fixed point number upwards (i.e. 5.4 - > 6)
    /// </summary>
    /// <param name="nNumber">The number to be Ceiled.</param>
    /// <returns>The results of the ceiled number.</returns>
    public static int CeilToInt(FixedPoint nNumber)
    {
        // Adding ALMOST_ONE before flooring pushes any nonzero fraction over the next integer,
        // while an exact integer stays where it is.
        nNumber.m_nRawValue += FixedPoint.ALMOST_ONE;
        return nNumber.ToInt();
    }

    /// <summary>
    /// Rounds a fixed point number downwards if below .5 and upwards if above .5
    /// (i.e. 5.6 -> 6, 5.4 -> 5)
    /// </summary>
    /// <param name="nNumber">The number to be Rounded.</param>
    /// <returns>The results of the rounded number.</returns>
    public static int RoundToInt(FixedPoint nNumber)
    {
        // Adding HALF and then flooring gives round-half-up, so exactly 5.5 becomes 6 and -5.5
        // becomes -5.
        nNumber.m_nRawValue += FixedPoint.HALF;
        return nNumber.ToInt();
    }

    /// <summary>
    /// Gets the fixed point number between the range of 0 and 1 (inclusive).
    /// (i.e. -0.54 - > 0, 2.34 - > 1, 0.87 - > 0.87)
    /// </summary>
    /// <param name="nNumber">The number to be clammped.</param>
    /// <returns>The fixed point number in the range of [0, 1]</returns>
    public static FixedPoint Clamp01(FixedPoint nNumber)
    {
        // Compares raw values against the raw ONE, so the result is exactly 0 or 1 at the bounds,
        // with no conversion error.
        nNumber.m_nRawValue = Math.Min(Math.Max(0, nNumber.m_nRawValue), FixedPoint.ONE);
        return nNumber;
    }

    /// <summary>
    /// Gets the fixed point number between the specified minimum and maximum (inclusive).
    /// (i.e. 7 between 0 and 5 - > 5, 0.87 between 0 and 1 - > 0.87).
    /// </summary>
    /// <param name="nNumber">The number to be clammped.</param>
    /// <param name="nMin">The minimum value of the number specified (inclusive).</param>
    /// <param name="nMax">The maximum value of the number specified (inclusive).</param>
    /// <returns>The clamped number between the specified minimum and maximum (inclusive)</returns>
    public static FixedPoint Clamp(FixedPoint nNumber, FixedPoint nMin, FixedPoint nMax)
    {
        // Max is applied before Min, so if nMin is greater than nMax the result is always nMax.
        nNumber.m_nRawValue = Math.Min(Math.Max(nMin.m_nRawValue, nNumber.m_nRawValue), nMax.m_nRawValue);
        return nNumber;
    }

    /// <summary>
    /// Gets the interpolated number between two ranges
    /// (i.e. 10 between 0 and 80 with an amount of 0.51 -> 40.8).
    /// </summary>
    /// <param name="nFrom">The starting range value to be interpolated from.</param>
    /// <param name="nTo">The ending range value to be interpolated to.</param>
    /// <param name="nAmount">The amount between the starting and ending range to be interpolated by.</param>
    /// <returns>The interpolated value of two ranges.</returns>
    public static FixedPoint Lerp(FixedPoint nFrom, FixedPoint nTo, FixedPoint nAmount)
    {
        // Clamping nAmount means this never extrapolates past nFrom or nTo. Example: 0 to 80 with
        // 0.51 gives 40.8.
        return nFrom + ((nTo - nFrom) * Clamp01(nAmount));
    }

    /// <summary>
    /// Gets the value of a base raised to a power
    /// (i.e. 8 ^ 8 -> 16777216).
    /// Note: This won't check for overflow errors so it is your responsibility to check this.
    /// </summary>
    /// <param name="nNumber">The base number to raise by.</param>
    /// <param name="nPower">The power of the number to raise a base.</param>
    /// <returns>The result of a number raised to a power.</returns>
    public static FixedPoint Pow(FixedPoint nNumber, FixedPoint nPower)
    {
        // Goes through double, so the result is not bit-for-bit deterministic across platforms,
        // unlike Sqrt.
        return (FixedPoint)System.Math.Pow(nNumber.ToDouble(), nPower.ToDouble());
    }

    /// <summary>
    /// Gets the non-negative the number for a specified number of repetitions.
    /// (i.e. 3 over 10 - > 3, 13 over 10 -> 3, -21 over 10 -> 9)
    /// </summary>
    /// <param name="nNumber">The number one wishes to repeat.</param>
    /// <param name="nMaximum">The number of repetitions.</param>
    /// <returns>The non-negaitve number for a specified number of repetitions.</returns>
    public static FixedPoint Repeat(FixedPoint nNumber, FixedPoint nMaximum)
    {
        // Uses floor rather than truncation, so negative inputs wrap to a non-negative result.
        // Example: -21 / 10 = -2.1, which floors to -3, and -21 - (-30) = 9. A zero nMaximum
        // divides by zero.
        return nNumber - ((FixedPoint)(FloorToInt(nNumber / nMaximum))) * nMaximum;
    }

    /// <summary>
    /// Get the sine of an angle in radians as measured in units of number pi (3.1415926).
    /// </summary>
    /// <param name="nAngle">The angle to get from.</param>
    /// <returns>The sine of an angle in radians.</returns>
    public static FixedPoint Sin(FixedPoint nAngle)
    {
        return (FixedPoint)System.Math.Sin(nAngle.ToDouble());
    }

    /// <summary>
    /// Get the cosine of an angle in radians as measured in units of number pi (3.1415926).
    /// </summary>
    /// <param name="nAngle">The angle to get from.</param>
    /// <returns>The cosine of an angle in radians.</returns>
    public static FixedPoint Cos(FixedPoint nAngle)
    {
        return (FixedPoint)System.Math.Cos(nAngle.ToDouble());
    }

    /// <summary>
    /// Gets the absolute value of a number.
    /// </summary>
    /// <param name="nNumber">The number to get from.</param>
    /// <returns>The absolute value of the number.</returns>
    public static FixedPoint Abs(FixedPoint nNumber)
    {
        // Negating the most negative raw value overflows and stays negative.
        nNumber.m_nRawValue = (nNumber.m_nRawValue > 0) ? nNumber.m_nRawValue : -nNumber.m_nRawValue;
        return nNumber;
    }

    /// <summary>
    /// Gets the value of where a number reaches a certain value.
    /// </summary>
    /// <param name="nFrom">The start range to be watching from.</param>
    /// <param name="nTo">The end range to be watching for</param>
    /// <param name="nValue">The value that is being watched.</param>
    /// <returns>The value that is being watched.</returns>
    public static FixedPoint InverseLerp(FixedPoint nFrom, FixedPoint nTo, FixedPoint nValue)
    {
        // Assuming 
        // From: 10
        // To: 20
        // Value: 15

        if (nFrom < nTo)
        {
            if (nValue < nFrom)
            {
                return FixedPoint.Zero;
            }
            else
            {
                if (nValue > nTo)
                {
                    return FixedPoint.One;
                }
                else
                {
                    nValue -= nFrom;
                    nValue /= nTo - nFrom;
                    return nValue;
                }
            }
        }
        else
        {
            // Reversed range. The result is measured from nTo and then inverted, so it is still 0
            // at nFrom and 1 at nTo.
            if (nFrom > nTo)
            {
                if (nValue < nTo)
                {
                    return FixedPoint.One;
                }
                else
                {
                    if (nValue > nFrom)
                    {
                        return FixedPoint.Zero;
                    }
                    else
                    {
                        return FixedPoint.One - (nValue - nTo) / (nFrom - nTo);
                    }
                }
            }
            else
            {
                // When nFrom equals nTo the range is empty, and returning zero avoids dividing by
                // zero.
                return FixedPoint.Zero;
            }
        }
    }

    /// <summary>
    /// Gets the angle value of where a angle number reaches a certain value.
    /// </summary>
    /// <param name="nFrom">The start range to be watching from.</param>
    /// <param name="nTo">The end range to be watching for</param>
    /// <param name="nAmount">The value that is being watched.</param>
    /// <returns>The angle value watched.</returns>
    public static FixedPoint LerpAngle(FixedPoint nFrom, FixedPoint nTo, FixedPoint nAmount)
    {
        // Wraps the difference into [0, 360) and then into (-180, 180], so the interpolation takes
        // the shorter way around. Example: from 350 to 10, Repeat(-340) is 20, so the result moves
        // forward by 20 rather than back by 340.
        FixedPoint num = MathFixed.Repeat(nTo - nFrom, (FixedPoint)360);
        if (num > (FixedPoint)180)
        {
            num -= (FixedPoint)360;
        }

        return nFrom + (num * Clamp01(nAmount));
    }

    /// <summary>
    /// Gets the value of the Arc Tangent of the number given. This value is returned as the 
    /// number of radians in measured in units of pi (3.14152692...).
    /// </summary>
    /// <param name="nNumber">The number we watch from.</param>
    /// <returns>The angle tangent measured in a number of radians.</returns>
    public static FixedPoint Atan(FixedPoint nNumber)
    {
        return (FixedPoint)System.Math.Atan(nNumber.ToDouble());
    }

    /// <summary>
    /// Gets the value of the Arc Tangent of two numbers. This value is returned as the 
    /// number of radians in measured in units of pi (3.14152692...)
    /// </summary>
    /// <param name="y">The y co-ordinate when positioned as an XY graph.</param>
    /// <param name="x">the x co-ordinate when positioned an an XY graph.</param>
    /// <returns>The angle tangent measured in a number of radians.</returns>
    public static FixedPoint Atan2(FixedPoint y, FixedPoint x)
    {
        return (FixedPoint)System.Math.Atan2(y.ToDouble(), x.ToDouble());
    }

    /// <summary>
    /// Gets the tangent angle of an angle given in number of radians 
    /// as measured in units of pi (3.1415926).
    /// </summary>
    /// <param name="nNumber">The angle to use.</param>
    /// <returns>The tangent of a angle in number of radians.</returns>
    public static FixedPoint Tan(FixedPoint nNumber)
    {
        return (FixedPoint)System.Math.Tan(nNumber.ToDouble());
    }

    /// <summary>
    /// Gets the sign of a number.
    /// </summary>
    /// <param name="nNumber">The number to be watched.</param>
    /// <returns>The sign of a number.</returns>
    public static FixedPoint Sign(FixedPoint nNumber)
    {
        // Returns 0 for a raw value of exactly zero. Mathf.Sign returns 1 in that case.
        return (FixedPoint)((nNumber.m_nRawValue >= 0) ? ((nNumber.m_nRawValue <= 0) ? 0 : 1) : -1);
    }

    #endregion
}
