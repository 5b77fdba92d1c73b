/// <summary>
/// The food resource of a side (OrderFood, ChaosFood).
/// </summary>
public abstract class Food : BattleResource {
	/// <summary>
	/// Zero, bounded below by -1 and not bounded above, so amounts set later stay valid.
	/// </summary>
	protected Food() : base(0, 0, "-1", int.MaxValue.ToString()) {
	}

	protected Food(int nSumA, int nSumB, string strNegInf, string strPosInf) : base(nSumA, nSumB, strNegInf, strPosInf) {
	}

	/// <summary>
	/// The largest amount the bounds allow; they are strict, so one below the upper bound.
	/// </summary>
	public override int GetMaxLimit() {
		return PosInfinity() - 1;
	}
}
