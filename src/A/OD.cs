namespace A
{
	/// <summary>
	/// The achievements panel's group strip: one icon per group in a row, the selected group's
	/// icon drawn opaque and the others dimmed. A touch on an icon picks that group as the
	/// target (D), which the panel's swipe controller (QH) then pages to.
	/// </summary>
	public sealed class OD
	{
		private static readonly ZP dimmed = ZP.One / (ZP)2;
		private readonly TB[] icons;

		public OD(App.Battle2.World2 world, ESide side, FastTexture[] textures, int depth)
		{
			icons = new TB[textures.Length];
			for (int i = 0; i < textures.Length; i++)
			{
				icons[i] = world.Sprites.C();
				icons[i].Texture = textures[i];
				icons[i].ResizeToTextureFixNoStretch();
				icons[i].Depth = depth;
			}
			set_C(0);
		}

		/// <summary>The group the strip points at.</summary>
		public int D { get; private set; }

		public void set_C(int group)
		{
			D = group;
			for (int i = 0; i < icons.Length; i++)
				icons[i].Alpha = i == group ? ZP.One : dimmed;
		}

		/// <summary>Centres the row on the given point.</summary>
		public void set_C(BQ centre)
		{
			ZP total = ZP.Zero;
			foreach (TB icon in icons)
				total = total + icon.Width;
			ZP x = centre.x - total / (ZP)2;
			foreach (TB icon in icons)
			{
				icon.Position = new BQ(x + icon.Width / (ZP)2, centre.y);
				x = x + icon.Width;
			}
		}

		/// <summary>True when the point is on an icon; that icon's group becomes the target.</summary>
		public bool C(BQ point)
		{
			for (int i = 0; i < icons.Length; i++)
			{
				if (icons[i].IsPointWithinArea((int)point.x, (int)point.y))
				{
					D = i;
					return true;
				}
			}
			return false;
		}
	}
}
