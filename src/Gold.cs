public class Gold : GameCurrency {
	public Gold(int nSumA, int nSumB, string strNegInf, string strPosInf) : base(nSumA, nSumB, strNegInf, strPosInf) {
	}

	/// <summary>
	/// An amount given as a plain int (the obfuscated code assigns ints to its gold fields).
	/// </summary>
	public static implicit operator Gold(int nValue) {
		return new Gold(nValue * 2, nValue * -1, "-1", Global.Consts.SafeInts.Gold.PosInfinity);
	}

	/// <summary>
	/// Negates both sums and swaps the bounds, since negating a range flips its ends.
	/// </summary>
	public override GameCurrency GetInverted()
	{
		return new Gold(-(SumA()), -(SumB()), (-PosInfinity()).ToString(), (-NegInfinity()).ToString());
	}
}
