/// <summary>
/// Mana tied to ESide.Chaos; its static ShowProduction is separate from OrderFood's.
/// </summary>
public class Rage : Mana  {

	public Rage() 
		:
		base()
		{
		}
		
	public Rage(int nSumA, int nSumB, string strNegInf, string strPosInf)
		:
		base(nSumA,nSumB,strNegInf,strPosInf)
		{	
		}
		
	public override ESide GetSide()
		{
		return ESide.Chaos;
		}
		
	public static bool ShowProduction { get; set; }
	}
