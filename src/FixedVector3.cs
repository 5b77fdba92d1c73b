using UnityEngine;

/// <summary>
/// Fixed-point 3-D vector: x and y on the ground, z the height. The code also calls it CQ,
/// Position3, FixedVector and WorldPoint (aliases in Aliases.cs); X/Y/Z are other names of x/y/z.
/// </summary>
public struct FixedVector3
{
    public FixedPoint x;
    public FixedPoint y;
    public FixedPoint z;

    public static readonly FixedVector3 zero = new FixedVector3(0, 0, 0);

    public FixedVector3(FixedPoint x, FixedPoint y, FixedPoint z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public FixedPoint X { get { return x; } set { x = value; } }
    public FixedPoint Y { get { return y; } set { y = value; } }
    public FixedPoint Z { get { return z; } set { z = value; } }

    #region Conversions

    public static explicit operator FixedVector3(Vector3 v) { return new FixedVector3(v.x, v.y, v.z); }
    public static explicit operator Vector3(FixedVector3 v) { return new Vector3(v.x.ToFloat(), v.y.ToFloat(), v.z.ToFloat()); }

    public static FixedVector3 FromVector3(Vector3 v) { return (FixedVector3)v; }
    public static Vector3 ToVector3(FixedVector3 v) { return (Vector3)v; }
    public Vector3 ToVector3() { return (Vector3)this; }
    /// <summary>Engine space has the height on y: ground x, height, ground y.</summary>
    public Vector3 ToVector3_SwapYZ() { return new Vector3(x.ToFloat(), z.ToFloat(), y.ToFloat()); }

    #endregion

    #region Operators

    public static FixedVector3 operator +(FixedVector3 a, FixedVector3 b) { return new FixedVector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static FixedVector3 operator -(FixedVector3 a, FixedVector3 b) { return new FixedVector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static FixedVector3 operator -(FixedVector3 a) { return new FixedVector3(-a.x, -a.y, -a.z); }
    public static FixedVector3 operator *(FixedVector3 a, FixedPoint s) { return new FixedVector3(a.x * s, a.y * s, a.z * s); }
    public static FixedVector3 operator *(FixedPoint s, FixedVector3 a) { return a * s; }
    public static FixedVector3 operator /(FixedVector3 a, FixedPoint s) { return new FixedVector3(a.x / s, a.y / s, a.z / s); }
    public static bool operator ==(FixedVector3 a, FixedVector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
    public static bool operator !=(FixedVector3 a, FixedVector3 b) { return !(a == b); }

    public override bool Equals(object obj) { return obj is FixedVector3 && (FixedVector3)obj == this; }
    public override int GetHashCode() { return (x.GetHashCode() * 31 + y.GetHashCode()) * 31 + z.GetHashCode(); }

    #endregion

    #region Named members

    public FixedPoint SqrMagnitude() { return x * x + y * y + z * z; }
    public FixedPoint LengthSq() { return SqrMagnitude(); }
    public FixedPoint Magnitude() { return MathFixed.Sqrt(SqrMagnitude()); }
    public FixedPoint Length() { return Magnitude(); }
    public FixedVector3 Normalized
    {
        get
        {
            FixedPoint length = Magnitude();
            return length == 0 ? zero : this / length;
        }
    }
    public FixedVector3 normalized { get { return Normalized; } }

    public static FixedVector3 Offset(FixedVector3 a, FixedVector3 b) { return a + b; }
    public static FixedVector3 Scale(FixedVector3 a, FixedVector3 b) { return new FixedVector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public static FixedVector3 Cross(FixedVector3 a, FixedVector3 b) { return new FixedVector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
    public static FixedVector3 Lerp(FixedVector3 a, FixedVector3 b, FixedPoint t)
    {
        return new FixedVector3(MathFixed.Lerp(a.x, b.x, t), MathFixed.Lerp(a.y, b.y, t), MathFixed.Lerp(a.z, b.z, t));
    }

    #endregion

    #region Obfuscated members (CQ, Position3, FixedVector)

    public delegate FixedVector3 KFn(FixedVector3 v, FixedPoint s);

    /// <summary>
    /// K is both the zero vector (Position3.K, CQ.get_K()) and the division K(v, s): a delegate
    /// field can be called, and converts to the zero vector where it is read as a value.
    /// </summary>
    public static readonly KFn K = (v, s) => v / s;
    public static implicit operator FixedVector3(KFn k) { return zero; }

    public Vector3 C() { return (Vector3)this; }
    public void Normalize() { this = Normalized; }

    public static FixedVector3 C(Vector3 v) { return (FixedVector3)v; }
    public static Vector3 D(FixedVector3 v) { return (Vector3)v; }
    public static bool C(FixedVector3 a, FixedVector3 b) { return a != b; }
    public static FixedVector3 T(FixedVector3 a, FixedVector3 b) { return a - b; }
    public static FixedVector3 U(FixedVector3 a, FixedVector3 b) { return a + b; }
    public static FixedVector3 J(FixedVector3 a, FixedPoint s) { return a * s; }

    #endregion
}
