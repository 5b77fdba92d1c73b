/// <summary>
/// Food tied to ESide.Order; its static ShowProduction flag is shared by every OrderFood.
/// </summary>
public class OrderFood : Food  {

	public OrderFood() 
		:
		base()
		{
		}
		
	public OrderFood(int nSumA, int nSumB, string strNegInf, string strPosInf)
		:
		base(nSumA,nSumB,strNegInf,strPosInf)
		{	
		}
		
	public override ESide GetSide()
		{
		return ESide.Order;
		}
		
	public static bool ShowProduction { get; set; }
	}
