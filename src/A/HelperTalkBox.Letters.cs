namespace A
{
	/// <summary>
	/// The letter names ShopHelper calls this popup by (there named PE).
	/// </summary>
	public sealed partial class HelperTalkBox
	{



	}
}
