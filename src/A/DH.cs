namespace A
{
	/// <summary>
	/// One row of the scrolling name list: rank at the left edge, name and score at their column
	/// offsets (fractions of the row width from the left edge), all in the small font.
	/// </summary>
	public sealed class DH
	{
		private readonly WB rank;
		private readonly WB name;
		private readonly WB score;
		private readonly ZP width;
		private readonly ZP height;
		private readonly ZP nameOffset;
		private readonly ZP scoreOffset;
		private BQ position;

		public DH(Game game, CommonElements common, BQ position, ZP width, ZP height, ZP nameOffset, ZP scoreOffset, int depth)
		{
			this.width = width;
			this.height = height;
			this.nameOffset = nameOffset;
			this.scoreOffset = scoreOffset;
			rank = CreateText(game, common, depth);
			name = CreateText(game, common, depth);
			score = CreateText(game, common, depth);
			C(position, string.Empty, string.Empty, string.Empty);
		}

		private static WB CreateText(Game game, CommonElements common, int depth)
		{
			WB text = game.World.Texts.Create();
			text.Font = common.FontSmall;
			text.Depth = depth;
			return text;
		}

		/// <summary>Places the row and sets its three texts.</summary>
		public void C(BQ position, string rankText, string nameText, string scoreText)
		{
			this.position = position;
			ZP left = position.x - width / 2;
			Place(rank, rankText, left);
			Place(name, nameText, left + width * nameOffset);
			Place(score, scoreText, left + width * scoreOffset);
		}

		/// <summary>Left-aligns the text at x on the row's centre line.</summary>
		private void Place(WB text, string value, ZP x)
		{
			text.Value = value;
			text.ResizeToFitTextFixNoStretch();
			text.CenterPos = new BQ(x + text.Width / 2, position.y);
		}

		public void set_C(ZP alpha)
		{
			rank.Alpha = alpha;
			name.Alpha = alpha;
			score.Alpha = alpha;
		}

		/// <summary>Whether the point lies on the row.</summary>
		public bool C(BQ point)
		{
			return MathFixed.Abs(point.x - position.x) <= width / 2
			       && MathFixed.Abs(point.y - position.y) <= height / 2;
		}
	}
}
