using UnityEngine;

namespace A
{
	/// <summary>
	/// A vertical scroll bar: the bar sprite with a thumb that sits at Value (0 top, 1 bottom) along
	/// the bar's length. Its width is the bar texture's width at the given scale.
	/// </summary>
	public sealed class EH : KE
	{
		private readonly TB bar;
		private readonly TB thumb;
		private ZP value;

		public EH(Game game, FastTexture barTexture, FastTexture thumbTexture, ZP scale, int depth, ZP length, ZP x, ZP y)
			: base(game, new BQ(x, y), 0, length, depth)
		{
			bar = game.World.Sprites.Create();
			bar.Texture = barTexture;
			bar.ResizeToTextureFixNoStretch();
			bar.Scale = scale;
			bar.Depth = depth;
			thumb = game.World.Sprites.Create();
			thumb.Texture = thumbTexture;
			thumb.ResizeToTextureFixNoStretch();
			thumb.Scale = scale;
			thumb.Depth = depth + 1;
			Width = bar.Width * scale;
			set_E(length);
		}

		/// <summary>The scroll position, 0 at the top and 1 at the bottom.</summary>
		public ZP Value
		{
			get { return value; }
			set { this.value = MathFixed.Clamp01(value); Layout(); }
		}

		/// <summary>Sets the bar's length.</summary>
		public void set_E(ZP length)
		{
			Height = length;
			bar.Height = length;
			Layout();
		}

		/// <summary>Places the bar.</summary>
		public void D(BQ position)
		{
			set_D(position);
			Layout();
		}

		private void Layout()
		{
			ZP thumbHeight = thumb.Height * thumb.Scale;
			ZP travel = Height - thumbHeight;
			bar.CenterPos = Position;
			thumb.CenterPos = new BQ(Position.x, Position.y - travel / 2 + travel * value);
		}
	}
}
