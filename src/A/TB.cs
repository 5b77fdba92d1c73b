using A;
namespace A
{
	/// <summary>
	/// A textured screen sprite (also named Sprite2D, ArrowSprite and Element). Its batch key follows
	/// the texture, the way a text label's follows its font's texture.
	/// </summary>
	public class TB : K
	{
		private FastTexture texture;

		public TB()
		{
		}

		public FastTexture Texture
		{
			get
			{
				return texture;
			}
			set
			{
				texture = value;
				Layer = (texture == null) ? 0 : texture.MainTextureUniqueID;
			}
		}

		public new FastTexture N
		{
			get { return Texture; }
			set { Texture = value; }
		}

		public FastTexture IMAGE
		{
			set { Texture = value; }
		}

		public FastTexture Sprite
		{
			set { Texture = value; }
		}

		/// <summary>Takes the texture's display size.</summary>
		public void ResizeToTexture()
		{
			Width = ZP.D(texture.Width);
			Height2 = ZP.D(texture.Height);
		}

		/// <summary>Texture size stretched by the screen factors of each axis.</summary>
		public void ResizeToTextureFix()
		{
			ResizeToTexture();
			Width = Width * Stage.FixX;
			Height2 = Height2 * Stage.FixY;
		}

		/// <summary>Texture size scaled by one screen factor, so the aspect is kept.</summary>
		public void ResizeToTextureFixNoStretch()
		{
			ResizeToTexture();
			Width = Width * Stage.FixNoStretch;
			Height2 = Height2 * Stage.FixNoStretch;
		}

		/// <summary>The HUD's name (BattleGUISprite.Recalculate): size from the texture.</summary>
		public void Recalculate()
		{
			ResizeToTextureFixNoStretch();
		}

		/// <summary>Width over height.</summary>
		public FixedPoint Aspect
		{
			get { return Height2 == FixedPoint.Zero ? FixedPoint.Zero : Width / Height2; }
		}

		public void FitToTextureFixed()
		{
			ResizeToTextureFixNoStretch();
		}

		public override void SetBounds()
		{
			ResizeToTexture();
		}

		public void CenterPivot()
		{
			ResizeToTexture();
		}

		public void AlignCenter()
		{
			ResizeToTextureFixNoStretch();
		}

		public void AlignBottom()
		{
			ResizeToTextureFixNoStretch();
		}

		public void O()
		{
			ResizeToTexture();
		}

		public void P()
		{
			ResizeToTextureFixNoStretch();
		}

		public void U()
		{
			ResizeToTextureFix();
		}
	}

}

/// <summary>TB's texture accessors as the A code calls them.</summary>
public static class TBLetters
{
}
