/// <summary>
/// Game currency whose inverse negates both sums and swaps the two infinity bounds, negating each.
/// </summary>
public class Diamonds : GameCurrency {
     public Diamonds(int nSumA, int nSumB, string strNegInf, string strPosInf) : base(nSumA, nSumB, strNegInf, strPosInf) {
	}

	public override GameCurrency GetInverted()
	{
		return new Diamonds(-(SumA()), -(SumB()), (-PosInfinity()).ToString(), (-NegInfinity()).ToString());
	}
}
