/*
 * Checks the fixed-point scalar's short-named arithmetic and comparison overloads, its rounding to
 * int, and interpolation through MathFixed; ZP and Measure are both aliases of the same type.
 */
using ZP = FixedPoint;
using Measure = FixedPoint;
using Xunit;

/// <summary>The fixed-point scalar under its obfuscated names, as the stages and the battle use it.</summary>
public class FixedPointTests
{
	[Fact]
	public void TwoArgumentMembersReadAsTheNumberOrTheComparison()
	{
		// With 3 and 2, each expected result differs, and 1.5 checks that the fractional part
		// survives.
		ZP three = ZP.D(3), two = ZP.D(2);
		ZP product = ZP.C(three, two), quotient = ZP.D(three, two), sum = ZP.E(three, two), difference = ZP.F(three, two);
		Assert.Equal(6f, product.ToFloat());
		Assert.Equal(1.5f, quotient.ToFloat());
		Assert.Equal(5f, sum.ToFloat());
		Assert.Equal(1f, difference.ToFloat());

		Assert.False(ZP.C(three, two));
		Assert.True(ZP.D(three, two));
		Assert.False(ZP.E(three, two));
		Assert.True(ZP.F(three, two));
		Assert.True(ZP.H(three, two));
		Assert.False(ZP.G(three, two));
	}

	[Fact]
	public void ConversionToIntFloorsAndLerpFollowsMathFixed()
	{
		// Flooring turns -1.5 into -2, where truncation would give -1.
		Assert.Equal(-2, ((FixedPoint)(-1.5f)).ToInt());
		Assert.Equal(1, ((FixedPoint)1.99f).ToInt());
		Assert.Equal(2.5f, MathFixed.Lerp((FixedPoint)2, (FixedPoint)3, (FixedPoint)0.5f).ToFloat());
		Assert.True(Measure.IsAtLeast(Measure.Add(Measure.From(1), Measure.From(2)), Measure.From(3)));
	}
}
