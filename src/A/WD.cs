using A;
using UnityEngine;

namespace A
{
	/// <summary>
	/// An amount with a currency icon after it (also named LabelWithPrice): the label and the icon
	/// move, show and hide together.
	/// </summary>
	public class WD
	{
		private readonly TB icon;
		private readonly TextLabel label;
		private FixedVector2 centerPos;
		private bool visible = true;

		public WD(DC world, FastTexture iconTexture, AngelFont font, Color colour, int amount, int depth)
			: this(world, iconTexture, font, amount, colour, (FixedPoint)1, depth)
		{
		}

		public WD(DC world, FastTexture iconTexture, AngelFont font, int amount, Color colour, FixedPoint scale, int depth)
		{
			label = world.Texts.C();
			label.Font = font;
			label.Tint = colour;
			label.Depth = depth;
			this.amount = amount;
			label.Text = amount.ToString();
			label.FitToTextureIdFixed();
			label.Scale = scale;
			icon = world.Sprites.C();
			icon.Texture = iconTexture;
			icon.ResizeToTextureFixNoStretch();
			icon.Depth = depth;
			icon.Scale = scale;
		}

		private int amount;

		public int Amount
		{
			get { return amount; }
			set
			{
				amount = value;
				label.Text = value.ToString();
				label.FitToTextureIdFixed();
				CenterPos = centerPos;
			}
		}

		/// <summary>Amount under the letter EndGame reads and adds to.</summary>
		public int C
		{
			get { return Amount; }
			set { Amount = value; }
		}

		public FixedPoint IconScale
		{
			get { return icon.Scale; }
			set
			{
				icon.Scale = value;
				CenterPos = centerPos;
			}
		}

		/// <summary>The label's centre; the icon sits right of the label.</summary>
		public FixedVector2 CenterPos
		{
			get { return centerPos; }
			set
			{
				centerPos = value;
				label.Position = value;
				FixedPoint labelHalf = label.Width * label.Scale / (FixedPoint)2;
				FixedPoint iconHalf = icon.Width * icon.Scale / (FixedPoint)2;
				icon.Position = new FixedVector2(value.x + labelHalf + iconHalf, value.y);
			}
		}

		/// <summary>Hidden parts are drawn fully transparent.</summary>
		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				FixedPoint alpha = value ? FixedPoint.One : FixedPoint.Zero;
				label.Alpha = alpha;
				icon.Alpha = alpha;
			}
		}
	}

}

public static class WDLetters
{
}
