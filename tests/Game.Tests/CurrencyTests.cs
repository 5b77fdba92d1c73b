using Xunit;

/// <summary>The player's currencies: the rules that purchases and rewards rest on.</summary>
public class CurrencyTests
{
	[Fact]
	public void AmountsAddSubtractAndSetThroughTheMaskedParts()
	{
		Gold gold = new Gold(70, 30, "-1", "100000");
		Assert.Equal(100, gold.GetSaferInt());

		gold.Add(new Gold(20, 5, "-1", "100000"));
		gold.Sub(new Gold(40, 0, "-1", "100000"));
		// 100 + 25 - 40 = 85.
		Assert.Equal(85, gold.GetSaferInt());

		gold.SetUnsafeValue(250);
		Assert.Equal(250, gold.GetSaferInt());
		Assert.True(gold.IsGreaterThan(new Gold(249, 0, "-1", "100000")));
		Assert.False(gold.IsLessThan(new Gold(250, 0, "-1", "100000")));
	}

	[Fact]
	public void SpendingBelowTheLowerBoundFailsTheIntegrityCheckAndReadsZero()
	{
		Gold gold = new Gold(100, 0, "-1", "100000");
		// The result would be 100 - 150 = -50, which is expected to fail the check and read back
		// as 0 rather than -50.
		gold.Sub(new Gold(150, 0, "-1", "100000"));
		Assert.Equal(0, gold.GetSaferInt());
	}

	[Fact]
	public void InvertedDiamondsKeepTheirIntegrity()
	{
		Diamonds diamonds = new Diamonds(7, 3, "-1", "500");
		GameCurrency inverted = diamonds.GetInverted();
		Assert.IsType<Diamonds>(inverted);
		// The inverted value is -(7 + 3), and the original still reads 10, so inverting must give
		// a new object rather than change the old one.
		Assert.Equal(-10, inverted.GetSaferInt());
		Assert.Equal(10, diamonds.GetSaferInt());
	}
}
