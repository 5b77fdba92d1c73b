/// <summary>
/// Mana resource of the Order side, with a static, settable ShowProduction flag.
/// </summary>
public class Faith : Mana {
     public Faith() {}
     public Faith(int nSumA, int nSumB, string strNegInf, string strPosInf) : base (nSumA, nSumB, strNegInf, strPosInf) {}

     public override ESide GetSide() {
          return ESide.Order;
     }

     public static bool ShowProduction { get; set; }
}
