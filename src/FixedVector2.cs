/*
 * A pair of fixed-point coordinates with component-wise arithmetic; conversions from Unity's
 * Vector2 and Vector3 and from FixedVector3 that keep x and y; and length, normalisation,
 * interpolation and dot-product helpers. Letter-named static methods repeat the same operations,
 * and Conv lets one call be read either as a Vector2 or as a FixedVector3 at height 0.
 * FixedVectorExtensions gives the length under the name G, which the static zero field already
 * takes on the struct.
 */
using UnityEngine;

/// <summary>
/// Fixed-point 2-D vector (screen or ground position). The code also calls it BQ, PanelPosition,
/// Point and GUIPoint (aliases in Aliases.cs).
/// </summary>
public struct FixedVector2
{
    public FixedPoint x;
    public FixedPoint y;

    /// <summary>
    /// zero, Zero and G all hold the same (0, 0) value.
    /// </summary>
    public static readonly FixedVector2 zero = new FixedVector2(0, 0);
    public static readonly FixedVector2 Zero = zero;
    public static readonly FixedVector2 G = zero;

    public FixedVector2(FixedPoint x, FixedPoint y)
    {
        this.x = x;
        this.y = y;
    }

    #region Conversions

    /// <summary>
    /// Float coordinates round to the nearest 1/65536; the z of a Vector3 and the third component
    /// of a FixedVector3 are dropped.
    /// </summary>
    public static explicit operator FixedVector2(Vector2 v) { return new FixedVector2(v.x, v.y); }
    public static explicit operator FixedVector2(Vector3 v) { return new FixedVector2(v.x, v.y); }
    public static explicit operator FixedVector2(FixedVector3 v) { return new FixedVector2(v.x, v.y); }

    public static FixedVector2 FromPixels(Vector2 v) { return (FixedVector2)v; }
    public static FixedVector2 FromVector3(Vector3 v) { return (FixedVector2)v; }
    public static FixedVector2 FromPosition(FixedVector3 v) { return (FixedVector2)v; }

    #endregion

    #region Operators

    public static FixedVector2 operator +(FixedVector2 a, FixedVector2 b) { return new FixedVector2(a.x + b.x, a.y + b.y); }
    public static FixedVector2 operator -(FixedVector2 a, FixedVector2 b) { return new FixedVector2(a.x - b.x, a.y - b.y); }
    public static FixedVector2 operator -(FixedVector2 a) { return new FixedVector2(-a.x, -a.y); }
    /// <summary>
    /// Scaling and division run per component through FixedPoint's operators, so they keep its
    /// rounding and a zero divisor throws.
    /// </summary>
    public static FixedVector2 operator *(FixedVector2 a, FixedPoint s) { return new FixedVector2(a.x * s, a.y * s); }
    public static FixedVector2 operator *(FixedPoint s, FixedVector2 a) { return a * s; }
    public static FixedVector2 operator /(FixedVector2 a, FixedPoint s) { return new FixedVector2(a.x / s, a.y / s); }
    public static bool operator ==(FixedVector2 a, FixedVector2 b) { return a.x == b.x && a.y == b.y; }
    public static bool operator !=(FixedVector2 a, FixedVector2 b) { return !(a == b); }

    public override bool Equals(object obj) { return obj is FixedVector2 && (FixedVector2)obj == this; }
    /// <summary>
    /// Combines the raw hashes: (1, 0) hashes to 65536 * 31 = 2031616.
    /// </summary>
    public override int GetHashCode() { return x.GetHashCode() * 31 + y.GetHashCode(); }

    #endregion

    #region Named members

    /// <summary>
    /// The squares are summed in fixed point, so the squared length must stay under 32768; a vector
    /// longer than about 181 units overflows.
    /// </summary>
    public FixedPoint SqrMagnitude() { return x * x + y * y; }
    public FixedPoint LengthSq() { return SqrMagnitude(); }
    public FixedPoint Magnitude() { return MathFixed.Sqrt(SqrMagnitude()); }
    public FixedVector2 Normalized
    {
        get
        {
            FixedPoint length = Magnitude();
            // A zero-length vector returns zero instead of dividing by zero, which would throw.
            return length == 0 ? zero : this / length;
        }
    }

    public static FixedVector2 Subtract(FixedVector2 a, FixedVector2 b) { return a - b; }
    public static FixedVector2 Lerp(FixedVector2 a, FixedVector2 b, FixedPoint t) { return new FixedVector2(MathFixed.Lerp(a.x, b.x, t), MathFixed.Lerp(a.y, b.y, t)); }
    /// <summary>
    /// Dot((1, 2), (3, 4)) is 1*3 + 2*4 = 11.
    /// </summary>
    public static FixedPoint Dot(FixedVector2 a, FixedVector2 b) { return a.x * b.x + a.y * b.y; }

    #endregion

    #region Obfuscated members (BQ, PanelPosition, Point)

    public static FixedVector2 L(FixedVector2 a, FixedVector2 b) { return a + b; }
    public static FixedVector2 K(FixedVector2 a, FixedVector2 b) { return a - b; }
    public static FixedVector2 K(FixedVector2 a, FixedPoint s) { return a / s; }
    public static FixedVector2 J(FixedVector2 a, FixedPoint s) { return a * s; }
    /// <summary>
    /// C with two vectors is inequality: it is true when any component differs.
    /// </summary>
    public static bool C(FixedVector2 a, FixedVector2 b) { return a != b; }
    public static Conv C(FixedVector2 a) { return new Conv(a); }
    public static FixedVector2 D(Vector2 v) { return (FixedVector2)v; }
    public static FixedVector2 D(FixedVector3 v) { return (FixedVector2)v; }
    public static FixedVector2 D(FixedVector2 a) { return -a; }
    /// <summary>
    /// Converts each component to float for the engine.
    /// </summary>
    public Vector2 C() { return new Vector2(x.ToFloat(), y.ToFloat()); }

    /// <summary>
    /// BQ.C(v) is read both as an engine Vector2 and as a ground position (height 0): the two
    /// differ only in return type, so the result converts to each.
    /// </summary>
    public struct Conv
    {
        private readonly FixedVector2 v;

        public Conv(FixedVector2 v) { this.v = v; }

        public static implicit operator Vector2(Conv c) { return c.v.C(); }
        /// <summary>
        /// The ground position takes the vector's x and y with a third component of 0.
        /// </summary>
        public static implicit operator FixedVector3(Conv c) { return new FixedVector3(c.v.x, c.v.y, 0); }
    }

    #endregion
}

/// <summary>
/// Vector members whose names clash with a static value or property of the same name
/// (BQ.G is the zero vector, CQ.G the normalised vector).
/// </summary>
public static class FixedVectorExtensions
{
    public static FixedPoint G(this FixedVector2 v) { return v.Magnitude(); }
    /// <summary>
    /// Gives the same length under G for FixedVector3, through its own Magnitude.
    /// </summary>
    public static FixedPoint G(this FixedVector3 v) { return v.Magnitude(); }
}
