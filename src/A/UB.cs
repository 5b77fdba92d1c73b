using A;
using UnityEngine;

namespace A
{
	/// <summary>
	/// A button face: a picture with a text label on it, moved, faded and layered as one screen
	/// element. The picture textures are per button state; the first one shows at rest.
	/// </summary>
	public class UB : K
	{
		private readonly TB sprite;
		private readonly TextLabel label;
		private readonly FastTexture[] textures;
		private PanelPosition position;
		private PanelPosition textOffset;
		private Measure fontScale = (Measure)1;

		public UB(DC world, FastTexture texture, AngelFont font) : this(world, new FastTexture[] { texture }, font)
		{
		}

		public UB(DC world, FastTexture[] textures, AngelFont font)
		{
			this.textures = textures;
			this.sprite = world.Sprites.C();
			this.label = world.Texts.C();
			this.label.Font = font;
			SetPicture(FirstTexture());
			if (sprite.Texture != null)
				sprite.ResizeToTextureFixNoStretch();
		}

		private FastTexture FirstTexture()
		{
			foreach (FastTexture texture in textures)
			{
				if (texture != null)
					return texture;
			}
			return null;
		}

		public void SetPicture(FastTexture texture)
		{
			sprite.Texture = texture;
		}

		/// <summary>Shows the picture of a button state, when the face has one for it.</summary>
		public void SetStatePicture(int state)
		{
			if (state < textures.Length && textures[state] != null)
				SetPicture(textures[state]);
		}

		public TB Picture
		{
			get { return sprite; }
		}

		public TextLabel Label
		{
			get { return label; }
		}

		public string Text
		{
			get { return label.Text; }
			set
			{
				label.Text = value;
				label.FitToTextureIdFixed();
			}
		}

		public string TextureName
		{
			get { return Text; }
			set { Text = value; }
		}

		public Measure FontScale
		{
			get { return fontScale; }
			set
			{
				fontScale = value;
				label.Scale = fontScale * sprite.Scale;
			}
		}

		public Measure TextureScale
		{
			get { return FontScale; }
			set { FontScale = value; }
		}

		public PanelPosition TextureOffset
		{
			get { return textOffset; }
			set
			{
				textOffset = value;
				Position = position;
			}
		}

		public new UBN N
		{
			get { return new UBN(this); }
			set { value.ApplyTo(this); }
		}

		public override PanelPosition Position
		{
			get { return position; }
			set
			{
				position = value;
				sprite.Position = value;
				label.Position = value + textOffset;
			}
		}

		public override Measure Alpha
		{
			get { return sprite.Alpha; }
			set
			{
				sprite.Alpha = value;
				label.Alpha = value;
			}
		}

		/// <summary>The text draws one depth above the picture.</summary>
		public override int Depth
		{
			get { return sprite.Depth; }
			set
			{
				sprite.Depth = value;
				label.Depth = value + 1;
			}
		}

		/// <summary>The tint colours the text; the picture keeps its own colours.</summary>
		public override Color Tint
		{
			get { return label.Tint; }
			set { label.Tint = value; }
		}

		public override Measure Scale
		{
			get { return sprite.Scale; }
			set
			{
				sprite.Scale = value;
				label.Scale = fontScale * value;
			}
		}

		public override Measure Rotation
		{
			get { return sprite.Rotation; }
			set
			{
				sprite.Rotation = value;
				label.Rotation = value;
			}
		}

		public override Measure Width
		{
			get { return sprite.Width; }
			set { sprite.Width = value; }
		}

		public override Measure Height2
		{
			get { return sprite.Height2; }
			set { sprite.Height2 = value; }
		}
	}

	/// <summary>The value of UB.N: set from a text, a font scale or a position; reads as the text.</summary>
	public struct UBN
	{
		private readonly UB face;
		private readonly object value;

		public UBN(UB face)
		{
			this.face = face;
			this.value = null;
		}

		private UBN(object value)
		{
			this.face = null;
			this.value = value;
		}

		public static implicit operator UBN(string text) { return new UBN(text); }
		public static implicit operator UBN(FixedPoint fontScale) { return new UBN(fontScale); }
		public static implicit operator UBN(FixedVector2 position) { return new UBN(position); }
		public static implicit operator string(UBN n) { return n.face != null ? n.face.Text : n.value as string; }

		public override string ToString()
		{
			return (string)this;
		}

		internal void ApplyTo(UB target)
		{
			if (value is FixedPoint)
				target.FontScale = (FixedPoint)value;
			else if (value is FixedVector2)
				target.Position = (FixedVector2)value;
			else
				target.Text = value as string ?? string.Empty;
		}
	}


	/// <summary>A button face coloured for a side: the picture first, the state pictures after it.</summary>
	public class I : UB
	{
		public I(DC world, FastTexture picture, FastTexture[] statePictures, AngelFont font, ESide side) : base(world, statePictures, font)
		{
			SetPicture(picture);
			Picture.ResizeToTextureFixNoStretch();
			Tint = side != ESide.Order ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour;
		}
	}
}

public static class UBLetters
{
	public static void N(this UB face, FastTexture picture) { face.SetPicture(picture); }
	public static void set_N(this UB face, FastTexture picture) { face.SetPicture(picture); }
}
