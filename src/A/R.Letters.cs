namespace A
{
	/// <summary>
	/// R under the letters the A panels call it by: H = text scale, I = position, J = line rotation
	/// (SetDepth), and the names TutorialOverlay uses (Scale, SetRotation, Layout(pos, area, text)).
	/// The letter methods that share a name with these properties are in RLetters.
	/// </summary>
	public partial class R
	{
		public ZP H
		{
			get { return TextScale; }
			set { TextScale = value; }
		}

		public BQ I
		{
			get { return Position; }
			set { Position = value; }
		}

		public ZP J
		{
			get { return depth; }
			set { SetDepth(value); }
		}

		public ZP Scale
		{
			get { return TextScale; }
			set { TextScale = value; }
		}

		public void SetRotation(ZP value)
		{
			SetDepth(value);
		}

		public void Layout(BQ position, BQ area, string text)
		{
			SetText(position, area, text);
		}
	}
}

/// <summary>R's letter methods beside its letter properties H, I and J.</summary>
public static class RLetters
{
	public static void H(this A.R text, UnityEngine.Color colour) { text.SetColour(colour); }

	public static void H(this A.R text, string value) { text.SetText(value); }

	public static void I(this A.R text, FixedVector2 position, FixedVector2 area, string value) { text.SetText(position, area, value); }

	public static void K(this A.R text, FixedPoint alpha) { text.SetAlpha(alpha); }

	public static FixedPoint M(this A.R text) { return text.GetMaxScaledWidth(); }

	public static void set_J(this A.R text, FixedPoint rotation) { text.SetDepth(rotation); }
}
