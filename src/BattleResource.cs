/// <summary>
/// Abstract SafeInt value that reports its owning side and its maximum limit.
/// </summary>
public abstract class BattleResource : SafeInt {
     public abstract ESide GetSide();

     protected BattleResource(int nSumA, int nSumB, string strNegInf, string strPosInf) : base (nSumA, nSumB, strNegInf, strPosInf) {}

     public abstract int GetMaxLimit();
}
