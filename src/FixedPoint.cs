/*
 * Signed fixed-point arithmetic on a 32-bit raw integer with 16 fraction bits, so values run from
 * -32768 to just under 32768 in steps of 1/65536. Conversions from int shift left, conversions
 * from float and double round to the nearest step, and every operator works on the raw integers,
 * multiplying and dividing through a 64-bit intermediate. The letter-named static methods and the
 * Op struct give more names to the same operations; Op puts off the choice between an arithmetic
 * result and a comparison until the value is converted. FixedPointExtensions adds the same
 * conversions and operations as extension methods.
 */
using System;
using System.Globalization;

/// <summary>
/// Fixed-point number: a 32-bit raw integer holding value * 2^16. The battle code also calls it
/// ZP, Measure, FixedNumber and Fixed (aliases in Aliases.cs), by named and by obfuscated members.
/// </summary>
public struct FixedPoint
{
    public const int SHIFT_AMOUNT = 16;
    public const int HALF_SHIFT_AMOUNT = SHIFT_AMOUNT / 2;
    /// <summary>
    /// ONE is 65536, the raw value of 1.0; HALF is 32768 (0.5) and ALMOST_ONE is 65535, the largest
    /// fraction below 1.
    /// </summary>
    public const int ONE = 1 << SHIFT_AMOUNT;
    public const int HALF = ONE >> 1;
    public const int ALMOST_ONE = ONE - 1;

    /// <summary>
    /// MaxValue is about 32767.99998; Epsilon, raw 1, is 1/65536, the smallest step, and prints as
    /// 0 because ToString keeps four decimals.
    /// </summary>
    public static readonly FixedPoint MaxValue = new FixedPoint(int.MaxValue, true);
    public static readonly FixedPoint Zero = new FixedPoint(0, true);
    public static readonly FixedPoint One = new FixedPoint(ONE, true);
    public static readonly FixedPoint Epsilon = new FixedPoint(1, true);

    /// <summary>
    /// Equality, ordering and the hash all compare this raw value directly.
    /// </summary>
    public int m_nRawValue;

    public FixedPoint(int value, bool isRaw)
    {
        // A non-raw int is shifted 16 bits, so 3 becomes raw 196608; ints outside -32768..32767
        // lose their high bits.
        m_nRawValue = isRaw ? value : value << SHIFT_AMOUNT;
    }

    #region Conversions

    public static implicit operator FixedPoint(int value) { return new FixedPoint(value, false); }
    public static implicit operator FixedPoint(float value) { return (FixedPoint)(double)value; }
    /// <summary>
    /// Rounds to the nearest 1/65536 with Math.Round's default midpoint-to-even rule: 1.5 becomes
    /// raw 98304. Floats take this path through double.
    /// </summary>
    public static explicit operator FixedPoint(double value) { return new FixedPoint((int)Math.Round(value * ONE), true); }
    public static explicit operator int(FixedPoint value) { return value.ToInt(); }

    public static FixedPoint From(int value) { return value; }
    public static FixedPoint From(float value) { return value; }
    public static FixedPoint FromRaw(int raw) { return new FixedPoint(raw, true); }
    /// <summary>
    /// The invariant culture reads the decimal separator as "." whatever the device locale.
    /// </summary>
    public static FixedPoint Parse(string s) { return (FixedPoint)double.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Floor: the arithmetic shift rounds toward negative infinity.</summary>
    public int ToInt() { return m_nRawValue >> SHIFT_AMOUNT; }
    public float ToFloat() { return (float)m_nRawValue / ONE; }
    public double ToDouble() { return (double)m_nRawValue / ONE; }
    /// <summary>Four decimals: the 16 fraction bits hold about that many.</summary>
    public override string ToString() { return Math.Round(ToDouble(), 4).ToString(CultureInfo.InvariantCulture); }

    #endregion

    #region Operators

    /// <summary>
    /// Sums and differences are plain int operations on the raw values and wrap on overflow.
    /// </summary>
    public static FixedPoint operator +(FixedPoint a, FixedPoint b) { return FromRaw(a.m_nRawValue + b.m_nRawValue); }
    public static FixedPoint operator -(FixedPoint a, FixedPoint b) { return FromRaw(a.m_nRawValue - b.m_nRawValue); }
    /// <summary>
    /// The 64-bit product keeps 32 fraction bits before the shift: 1.5 * 2 is 98304 * 131072 =
    /// 12884901888, shifted down to 196608, which is 3. A result beyond the int range keeps only
    /// its low 32 bits.
    /// </summary>
    public static FixedPoint operator *(FixedPoint a, FixedPoint b) { return FromRaw((int)(((long)a.m_nRawValue * b.m_nRawValue) >> SHIFT_AMOUNT)); }
    /// <summary>
    /// The dividend is shifted up in 64 bits first so the quotient keeps 16 fraction bits: 3 / 2 is
    /// (196608 &lt;&lt; 16) / 131072 = 98304, which is 1.5. A zero divisor throws
    /// DivideByZeroException.
    /// </summary>
    public static FixedPoint operator /(FixedPoint a, FixedPoint b) { return FromRaw((int)(((long)a.m_nRawValue << SHIFT_AMOUNT) / b.m_nRawValue)); }
    public static FixedPoint operator -(FixedPoint a) { return FromRaw(-a.m_nRawValue); }
    public static bool operator ==(FixedPoint a, FixedPoint b) { return a.m_nRawValue == b.m_nRawValue; }
    public static bool operator !=(FixedPoint a, FixedPoint b) { return a.m_nRawValue != b.m_nRawValue; }
    public static bool operator <(FixedPoint a, FixedPoint b) { return a.m_nRawValue < b.m_nRawValue; }
    public static bool operator >(FixedPoint a, FixedPoint b) { return a.m_nRawValue > b.m_nRawValue; }
    public static bool operator <=(FixedPoint a, FixedPoint b) { return a.m_nRawValue <= b.m_nRawValue; }
    public static bool operator >=(FixedPoint a, FixedPoint b) { return a.m_nRawValue >= b.m_nRawValue; }

    public override bool Equals(object obj) { return obj is FixedPoint && ((FixedPoint)obj).m_nRawValue == m_nRawValue; }
    /// <summary>
    /// Equal values have equal raw values, so the raw value serves as the hash.
    /// </summary>
    public override int GetHashCode() { return m_nRawValue; }

    #endregion

    #region Named members (Measure, FixedNumber, Fixed)

    public static FixedPoint Add(FixedPoint a, FixedPoint b) { return a + b; }
    public static FixedPoint Subtract(FixedPoint a, FixedPoint b) { return a - b; }
    public static FixedPoint Multiply(FixedPoint a, FixedPoint b) { return a * b; }
    public static FixedPoint Divide(FixedPoint a, FixedPoint b) { return a / b; }
    public static bool LessThan(FixedPoint a, FixedPoint b) { return a < b; }
    public static bool LessOrEqual(FixedPoint a, FixedPoint b) { return a <= b; }
    public static bool GreaterThan(FixedPoint a, FixedPoint b) { return a > b; }
    public static bool Greater(FixedPoint a, FixedPoint b) { return a > b; }
    public static bool IsAtLeast(FixedPoint a, FixedPoint b) { return a >= b; }

    #endregion

    #region Obfuscated members (ZP, Measure, FixedNumber)

    public static FixedPoint D(int value) { return value; }
    public static FixedPoint D(float value) { return value; }
    public static FixedPoint D(double value) { return (FixedPoint)value; }
    /// <summary>
    /// Rounds toward negative infinity like ToInt, so -1.5 gives -2.
    /// </summary>
    public static int C(FixedPoint a) { return a.ToInt(); }
    public static FixedPoint D(FixedPoint a) { return -a; }
    public static FixedPoint F(FixedPoint a) { return a; }

    /// <summary>
    /// Each returns an Op rather than a result; the letter picks the operation when the Op is
    /// converted.
    /// </summary>
    public static Op C(FixedPoint a, FixedPoint b) { return new Op(a, b, 'C'); }
    public static Op D(FixedPoint a, FixedPoint b) { return new Op(a, b, 'D'); }
    public static Op E(FixedPoint a, FixedPoint b) { return new Op(a, b, 'E'); }
    public static Op F(FixedPoint a, FixedPoint b) { return new Op(a, b, 'F'); }
    /// <summary>
    /// G and H are plain less-than and greater-than.
    /// </summary>
    public static bool G(FixedPoint a, FixedPoint b) { return a < b; }
    public static bool H(FixedPoint a, FixedPoint b) { return a > b; }

    /// <summary>
    /// The obfuscated C, D, E and F each stand for an arithmetic operator and a comparison that
    /// differ only in return type: C is * and ==, D is / and !=, E is + and &lt;=, F is - and &gt;=.
    /// The result is worked out when it is read as a number or as a bool.
    /// </summary>
    public struct Op
    {
        private readonly FixedPoint a, b;
        private readonly char op;

        public Op(FixedPoint a, FixedPoint b, char op) { this.a = a; this.b = b; this.op = op; }

        /// <summary>
        /// Lets a `var` that first held a result take a plain number later (A/HB.cs:66-77); such a
        /// value is only read back as a number.
        /// </summary>
        public static implicit operator Op(FixedPoint value) { return new Op(value, One, 'C'); }

        public static implicit operator FixedPoint(Op o)
        {
            // E(2, 3) read as a number is 5 and F(2, 3) is -1; the operation is worked out again
            // on every conversion.
            return o.op == 'C' ? o.a * o.b : o.op == 'D' ? o.a / o.b : o.op == 'E' ? o.a + o.b : o.a - o.b;
        }

        public static implicit operator bool(Op o)
        {
            // Read as a bool, E(2, 3) is true because 2 <= 3, and F(2, 3) is false.
            return o.op == 'C' ? o.a == o.b : o.op == 'D' ? o.a != o.b : o.op == 'E' ? o.a <= o.b : o.a >= o.b;
        }

        public float ToFloat() { return ((FixedPoint)this).ToFloat(); }
        public override string ToString() { return ((FixedPoint)this).ToString(); }
    }

    #endregion
}

/// <summary>
/// Extension-style calls on the fixed-point number and conversions into it (A/QH.cs, A/SH.cs,
/// A/ShopHelper.cs, PurchasePanel.cs).
/// </summary>
public static class FixedPointExtensions
{
    /// <summary>
    /// Uses the implicit int conversion, so 5.D() is raw 327680.
    /// </summary>
    public static FixedPoint D(this int value) { return value; }
    public static FixedPoint D(this float value) { return value; }
    public static FixedPoint Z(this int value) { return value; }
    public static FixedPoint ToZP(this int value) { return value; }
    public static FixedPoint ToZP(this float value) { return value; }
    /// <summary>
    /// FixX, FixY and FixNoStretch multiply by the Stage scale factors of the same names.
    /// </summary>
    public static FixedPoint FixX(this int value) { return (FixedPoint)value * Stage.FixX; }
    public static FixedPoint FixY(this int value) { return (FixedPoint)value * Stage.FixY; }
    public static FixedPoint FixNoStretch(this int value) { return (FixedPoint)value * Stage.FixNoStretch; }

    public static FixedPoint Fix(this int a, FixedPoint factor) { return (FixedPoint)a * factor; }
    public static FixedPoint Fix(this FixedPoint a, FixedPoint factor) { return a * factor; }
    /// <summary>
    /// Formats through double with the invariant culture, so the format string decides the
    /// decimals: "F2" on 1.5 gives "1.50".
    /// </summary>
    public static string C(this FixedPoint a, string format) { return a.ToDouble().ToString(format, CultureInfo.InvariantCulture); }

    public static FixedPoint C(this FixedPoint a, FixedPoint b) { return a * b; }
    public static FixedPoint D(this FixedPoint a) { return -a; }
    /// <summary>
    /// Returns the deferred Op for - and &gt;=, like FixedPoint.F.
    /// </summary>
    public static FixedPoint.Op F(this FixedPoint a, FixedPoint b) { return FixedPoint.F(a, b); }
    public static bool G(this FixedPoint a, FixedPoint b) { return a < b; }
    public static bool H(this FixedPoint a, FixedPoint b) { return a > b; }
    public static int C(this FixedPoint a) { return a.ToInt(); }
}
