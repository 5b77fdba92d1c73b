/// <summary>
/// A player's currency (gold or diamonds), kept as a SafeInt.
/// </summary>
public abstract class GameCurrency : SafeInt {
	protected GameCurrency(int nSumA, int nSumB, string strNegInf, string strPosInf) : base(nSumA, nSumB, strNegInf, strPosInf) {
	}

	/// <summary>
	/// The same amount of the same currency with the opposite sign, for reporting a spending.
	/// </summary>
	public abstract GameCurrency GetInverted();
}
