using UnityEngine;

namespace A
{
	/// <summary>
	/// A horizontal slider for a value between a minimum and a maximum (the volume options): a track
	/// and a fill up to the value. D() places it at D and lets a press on the track set the value
	/// from the stylus x.
	/// </summary>
	public sealed class ZG
	{
		private readonly OL stylus;
		private readonly MB track;
		private readonly MB fill;
		private readonly ZP width;
		private readonly ZP height;
		private readonly ZP min;
		private readonly ZP max;
		private ZP value;

		public ZG(Game game, BQ position, ZP width, ZP height, int depth, ZP min, ZP max, ZP value)
		{
			stylus = game.Stylus;
			this.width = width;
			this.height = height;
			this.min = min;
			this.max = max;
			this.value = value;
			D = position;
			track = game.World.Rectangles.C();
			track.Colour = new Color(0.5f, 0.5f, 0.5f, 1f);
			track.Depth = depth + 1;
			fill = game.World.Rectangles.C();
			fill.Colour = Color.white;
			fill.Depth = depth;
		}

		/// <summary>The slider's centre.</summary>
		public BQ D { get; set; }

		public ZP Value
		{
			get { return value; }
		}

		/// <summary>Reads the stylus and redraws at D.</summary>
		public void Redraw()
		{
			ZP left = D.x - width / 2;
			ZP top = D.y - height / 2;
			if (stylus.IsDown
			    && MathFixed.Abs((ZP)stylus.PosX - D.x) <= width / 2
			    && MathFixed.Abs((ZP)stylus.PosY - D.y) <= height / 2
			    && max != min)
			{
				ZP t = MathFixed.Clamp01(((ZP)stylus.PosX - left) / width);
				value = min + (max - min) * t;
			}
			ZP part = max != min ? MathFixed.Clamp01((value - min) / (max - min)) : (ZP)0;
			track.ResizeToScreenPixelArea(left, top, left + width, top + height);
			fill.ResizeToScreenPixelArea(left, top, left + width * part, top + height);
		}
	}

	/// <summary>ZG.D(): the redraw, beside ZG's position property D.</summary>
	public static class ZGLetters
	{
		public static void D(this ZG slider) { slider.Redraw(); }
	}
}
