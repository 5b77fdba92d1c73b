namespace A
{
	/// <summary>
	/// One row of a list: a name on the left and its value on the right, inside a row of the
	/// given width and height (the mode rows of NF, the score rows of QF).
	/// </summary>
	public sealed class NE
	{
		private readonly TextLabel nameLabel;
		private readonly TextLabel valueLabel;
		private readonly ZP width;
		private readonly ZP height;
		private ZP valueRight;

		public NE(Game game, CommonElements commonElements, BQ position, ZP width, ZP height, ZP fontScale, int depth)
		{
			this.width = width;
			this.height = height;
			valueRight = width;
			nameLabel = game.World.Texts.C();
			nameLabel.Font = commonElements.FontSmall;
			nameLabel.Scale = fontScale;
			nameLabel.Depth = depth;
			valueLabel = game.World.Texts.C();
			valueLabel.Font = commonElements.FontSmall;
			valueLabel.Scale = fontScale;
			valueLabel.Depth = depth;
			C(position, string.Empty, string.Empty);
		}

		/// <summary>Where the value ends, measured from the row's left edge (the row's width at first).</summary>
		public ZP get_C()
		{
			return valueRight;
		}

		public void set_C(ZP value)
		{
			valueRight = value;
		}

		/// <summary>Sets both texts and places the row with its centre at the given point.</summary>
		public void C(BQ position, string name, string value)
		{
			nameLabel.Text = name;
			nameLabel.FitToTextureIdFixed();
			valueLabel.Text = value;
			valueLabel.FitToTextureIdFixed();
			// Texts taller than the row are shrunk to fit it.
			FitHeight(nameLabel);
			FitHeight(valueLabel);
			ZP left = position.x - width / (ZP)2;
			ZP y = position.y;
			nameLabel.Position = new BQ(left + nameLabel.Width * nameLabel.Scale / (ZP)2, y);
			valueLabel.Position = new BQ(left + valueRight - valueLabel.Width * valueLabel.Scale / (ZP)2, y);
		}

		private void FitHeight(TextLabel label)
		{
			ZP drawn = label.Height2 * label.Scale;
			if (drawn > height && drawn > ZP.Zero)
				label.Scale = label.Scale * height / drawn;
		}
	}
}
