namespace A
{
	/// <summary>
	/// An option row of the settings tab: its name label and a control at a place relative to the
	/// panel. C is the option's value; D(offset) lays the row out at the panel's position.
	/// </summary>
	public abstract class HF
	{
		protected BQ rowPosition;
		private readonly WB label;

		protected HF(DC world, VO font, int depth, BQ position, string name)
		{
			rowPosition = position;
			label = world.Texts.C();
			label.Font = font;
			label.Depth = depth;
			label.Value = name;
			label.ResizeToFitTextFixNoStretch();
		}

		public abstract ZP C { get; }

		/// <summary>Puts the name label to the left of the control, which sits at offset plus the row position.</summary>
		public virtual void D(BQ offset)
		{
			BQ controlPos = BQ.L(offset, rowPosition);
			label.CenterPos = new BQ(controlPos.x - label.Width / 2 - label.Height, controlPos.y);
		}
	}

	/// <summary>The option letters the settings tab calls (get_C() = C, get_E() = GF.E).</summary>
	public static class HFLetters
	{

	}
}
