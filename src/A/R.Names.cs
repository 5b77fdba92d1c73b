namespace A
{
	/// <summary>
	/// The names InGamePurchasePanel uses for this text block (there called InfoText).
	/// </summary>
	public partial class R
	{
		public ZP RowSpacingMult
		{
			get { return LineSpacing; }
			set { LineSpacing = value; }
		}

		public ZP OverallScale
		{
			get { return TextScale; }
			set { TextScale = value; }
		}

		public BQ CenterPos
		{
			get { return Position; }
			set { Position = value; }
		}

		public ZP GetWidth()
		{
			return GetMaxWidth();
		}
	}
}
