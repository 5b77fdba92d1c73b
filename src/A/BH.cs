using System;

namespace A
{
	/// <summary>
	/// A share checkbox on the result panel (PF): one sprite whose texture shows the state, and a
	/// button on the panel's related buttons that toggles it. Unchecked until the player taps it.
	/// </summary>
	public sealed class BH
	{
		/// <summary>The size class the panel asks for.</summary>
		public enum AH
		{
		}

		private readonly FastTexture[] textures;
		private readonly TB sprite;
		private bool isChecked;

		public BH(SharedState state, PanelContext context, Panel owner, FastTexture[] textures, AH scale, BQ position, int depth)
		{
			this.textures = textures;
			App.Battle2.World2 world = context;
			sprite = world.Sprites.C();
			sprite.Texture = textures[0];
			sprite.ResizeToTextureFixNoStretch();
			sprite.Depth = depth;
			sprite.Position = position;
			ZD button = new ZD(sprite);
			button.OnClickEvent += OnClicked;
			owner.RelatedButtons.Add(button);
		}

		/// <summary>Whether the box is ticked.</summary>
		public bool C
		{
			get { return isChecked; }
			set
			{
				isChecked = value;
				sprite.Texture = textures[value ? 1 : 0];
			}
		}

		/// <summary>Shrinks the box to at most the given width, keeping its aspect.</summary>
		internal void FitWidth(ZP maxWidth)
		{
			if (sprite.Width > maxWidth)
			{
				sprite.Height2 = sprite.Height2 * maxWidth / sprite.Width;
				sprite.Width = maxWidth;
			}
		}

		private void OnClicked(object sender, EventArgs e)
		{
			C = !C;
		}
	}

	public static class BHLetters
	{
		public static void C(this BH checkBox, ZP maxWidth) { checkBox.FitWidth(maxWidth); }
	}
}
