using UnityEngine;

namespace A
{
	/// <summary>
	/// A "tap here" hint (also named ClickHint): a pointer sprite with a short text above it, made
	/// by SE.C for the shop button and by EndGame for the campaign panel. It fades in while
	/// Visible and bobs toward the point it is placed at.
	/// </summary>
	public sealed class CH
	{
		private readonly TB pointer;
		private readonly TextLabel label;
		private readonly QM fade = new QM();
		private readonly QM bob = new QM();
		private BQ position;

		public CH(Stage stage, FastTexture texture, VO font, string text, int depth)
		{
			pointer = stage.Game.World.Sprites.C();
			pointer.Texture = texture;
			pointer.ResizeToTextureFixNoStretch();
			pointer.Depth = depth;
			pointer.Alpha = ZP.Zero;
			label = stage.Game.World.Texts.C();
			label.Font = font;
			label.Depth = depth;
			label.Text = text;
			label.FitToTextureIdFixed();
			label.Alpha = ZP.Zero;
		}

		public bool Visible { get; set; }

		/// <summary>Shows the hint; the fade-in starts over.</summary>
		public void C()
		{
			Visible = true;
			fade.C = ZP.Zero;
		}

		public void D()
		{
			C();
		}

		/// <summary>Hides the hint at once.</summary>
		public void E()
		{
			Visible = false;
			fade.C = ZP.Zero;
			pointer.Alpha = ZP.Zero;
			label.Alpha = ZP.Zero;
		}

		/// <summary>The point the pointer's tip shows; the text sits above the pointer.</summary>
		public void C(BQ point)
		{
			position = point;
		}

		public void C(ZP elapsed)
		{
			ZP second = ZP.One;
			if (Visible)
				fade.Increment(elapsed, second / (ZP)4);
			else
				fade.Decrement(elapsed, second / (ZP)4);
			bob.IncrementCycled(elapsed, second);
			ZP lift = EQ.Sin(bob.C * (ZP)2 * EQ.PI) * pointer.Height2 / (ZP)8;
			pointer.Position = new BQ(position.x, position.y - pointer.Height2 / (ZP)2 - lift);
			label.Position = new BQ(position.x, position.y - pointer.Height2 - label.Height2 / (ZP)2 - lift);
			pointer.Alpha = fade.C;
			label.Alpha = fade.C;
		}
	}
}
