/*
 * Shows an icon sprite next to a number label. Setting Position lays both out around that point
 * from their scaled widths, and setting Value rebuilds the label text and then reapplies Position
 * so the layout follows the new text width.
 */
namespace A
{
	public sealed class TE
	{
		protected TB icon;

		protected WB label;

		private bool visible;

		protected BQ position;

		protected int number;

		public TE(DC world, FastTexture texture, VO font, int value, UnityEngine.Color colour, ZP scale, int depth)
		{
			visible = XQ.C(12436) != 0;
			icon = world.Sprites.C();
			icon.Texture = texture;
			icon.P();
			icon.set_E(depth);
			icon.set_G(ZP.C(scale, ZP.D(XQ.csv(12440))));
			label = world.Texts.C();
			label.Font = font;
			label.set_E(depth);
			label.set_G(scale);
			label.set_F(colour);
			position = BQ.D(new UnityEngine.Vector2(Stage.ScreenWidth / XQ.C(12444), Stage.ScreenHeight / XQ.C(12448)));
			// Assigned last because its setter lays out icon and label, which must already be
			// configured.
			this.Value = value;
		}

		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
				// Visibility is done through alpha only; both sprites get the same value.
				ZP alpha = ZP.D((!visible) ? XQ.C(12412) : XQ.C(12408));
				icon.set_C(alpha);
				label.set_C(alpha);
			}
		}

		public BQ Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
				ZP iconWidth = ZP.C(icon.get_H(), icon.Scale);
				ZP gap = ZP.C(ZP.D(XQ.C(12416)), Stage.FixNoStretch);
				ZP labelWidth = ZP.C(label.get_H(), label.Scale);
				ZP totalWidth = ZP.E(ZP.E(iconWidth, gap), labelWidth);
				icon.set_D(BQ.L(position, new BQ(ZP.D(ZP.F(iconWidth, totalWidth), ZP.D(XQ.C(12420))), ZP.C(ZP.D(XQ.C(12424)), Stage.FixNoStretch))));
				label.set_D(BQ.L(position, new BQ(ZP.D(ZP.F(totalWidth, labelWidth), ZP.D(XQ.C(12428))), ZP.C(ZP.D(XQ.C(12432)), Stage.FixNoStretch))));
			}
		}

		public int Value
		{
			get
			{
				return number;
			}
			set
			{
				number = value;
				label.Text = number.ToString();
				label.S();
				// Reassigning Position reruns the layout; without it the icon and label keep
				// offsets computed for the old text width.
				this.Position = position;
			}
		}
	}
}
