/// <summary>
/// Food resource of the Chaos side, with a static, settable ShowProduction flag.
/// </summary>
public class ChaosFood : Food {
     public ChaosFood() {}
     public ChaosFood(int nSumA, int nSumB, string strNegInf, string strPosInf) : base (nSumA, nSumB, strNegInf, strPosInf) {}

     public override ESide GetSide() {
          return ESide.Chaos;
     }

     public static bool ShowProduction { get; set; }
}
