namespace A
{
	/// <summary>
	/// The letter names ShopHelper calls this popup by (there named PE).
	/// </summary>
	public sealed partial class HelperTalkBox
	{
		public void C(BQ centerPos, string text) { this.SetInfos(centerPos, text); }

		public void C(BQ centerPos) { this.SetPosition(centerPos); }

		public void D() { this.Hide(); }

	}
}
