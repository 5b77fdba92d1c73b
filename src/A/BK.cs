/*
 * Prepares and shows a screen overlay: a black backdrop rectangle plus an optional sprite whose
 * texture is picked per overlay kind. C(Texture2D[]) prebuilds one screen-sized texture per kind.
 * C(DC, JJ, bool, int) then creates the backdrop and, when asked, the sprite, so it must run after
 * that. C(AK) and D() switch or clear the sprite's texture and, like the Suppressed setter,
 * recompute m_hidden through C(). GetPulsedAlpha shapes the fade source's value with m_pulse and
 * AlphaScale.
 */
using UnityEngine;

namespace A
{
	public sealed partial class BK
	{
		/// <summary>
		/// A kind's numeric value doubles as its index into m_overlayTextures: C and D are -2 and
		/// -1, and E to O run from 0 to 10.
		/// </summary>
		public enum AK
		{
			C = -2,
			D = -1,
			E,
			F,
			G,
			H,
			I,
			J,
			K,
			L,
			M,
			N,
			O
		}

		protected FastTexture[] m_overlayTextures;

		protected JJ m_fadeSource;

		protected bool m_hidden;

		protected bool m_suppressed;

		protected AK m_overlay;

		/// <summary>
		/// Exists only when setup ran with withOverlay true; C(AK) and D() write its Texture and
		/// need it to exist.
		/// </summary>
		protected TB m_overlaySprite;

		protected MB m_backdrop;

		protected QM m_pulse;

		protected ZP m_alphaScale;

		protected bool m_enabled;

		public bool IsHidden
		{
			get
			{
				return m_hidden;
			}
		}

		protected void C()
		{
			// While suppressed, a table value alone decides the result; otherwise only whether
			// CurrentOverlay matches one table value counts. The Suppressed setter, C(AK) and D()
			// call this right after changing an input.
			m_hidden = (m_suppressed ? XQ.C(44224) : (((int)CurrentOverlay == XQ.C(44216) ? 1 : 0) == XQ.C(44220) ? 1 : 0)) != 0;
		}

		public bool Suppressed
		{
			get
			{
				return m_suppressed;
			}
			set
			{
				m_suppressed = value;
				C();
			}
		}

		public AK CurrentOverlay
		{
			get
			{
				return m_overlay;
			}
		}

		public MB Backdrop
		{
			get
			{
				return m_backdrop;
			}
		}

		public QM Pulse
		{
			get
			{
				return m_pulse;
			}
			set
			{
				m_pulse = value;
			}
		}

		public ZP AlphaScale
		{
			get
			{
				return m_alphaScale;
			}
			set
			{
				m_alphaScale = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
			set
			{
				m_enabled = value;
			}
		}

		public BK()
		{
			m_overlayTextures = new FastTexture[XQ.C(44544)];
			m_overlay = (AK)XQ.C(44548);
			m_alphaScale = ZP.D(XQ.csv(44552));
			m_enabled = XQ.C(44556) != 0;
		}

		/// <summary>
		/// Returns a new texture at the screen size divided by scale, filled with fillColour. The
		/// source is resampled into the area given by size and the scaled source size, clipped to
		/// the texture.
		/// </summary>
		protected Texture2D C(Texture2D source, BQ size, bool stretch, Color32 fillColour)
		{
			int scale = XQ.C(44228);
			BQ scaledSize = new BQ(ZP.D(source.width / scale), ZP.D(source.height / scale));
			if (!stretch)
			{
				scaledSize = new BQ(ZP.C(scaledSize.x, Stage.FixX), ZP.C(scaledSize.y, Stage.FixNoStretch));
			}
			else
			{
				scaledSize = new BQ(ZP.C(scaledSize.x, Stage.FixX), ZP.C(scaledSize.y, Stage.FixY));
			}
			AQ currBounds = new AQ(ZP.D(size.x, ZP.D(scale)), ZP.D(size.y, ZP.D(scale)), scaledSize.x, scaledSize.y);
			Texture2D result = new Texture2D(Stage.ScreenWidth / scale, Stage.ScreenHeight / scale, (TextureFormat)XQ.C(44232), XQ.C(44236) != 0);
			Color32[] pixels = result.GetPixels32();
			Color32[] sourcePixels = source.GetPixels32();
			for (int i = XQ.C(44240); i < pixels.Length; i += XQ.C(44244))
			{
				pixels[i] = fillColour;
			}
			int top = EQ.CeilToInt(EQ.Max(ZP.D(XQ.C(44248)), currBounds.E));
			int bottom = EQ.FloorToInt(EQ.Min(ZP.D(result.height - XQ.C(44252)), currBounds.F));
			int left = EQ.CeilToInt(EQ.Max(ZP.D(XQ.C(44256)), currBounds.C));
			int right = EQ.FloorToInt(EQ.Min(ZP.D(result.width - XQ.C(44260)), currBounds.D));
			int width = right - left;
			int height = bottom - top;
			int stride = result.width;
			int lastRow = result.height - XQ.C(44264);
			int srcTop = EQ.RoundToInt(EQ.Clamp(ZP.C(ZP.D(ZP.F(currBounds.F, ZP.F(ZP.D(top), currBounds.E)), currBounds.F), ZP.D(source.height)), ZP.D(XQ.C(44268)), ZP.D(source.height - XQ.C(44272))));
			int srcBottom = EQ.RoundToInt(EQ.Clamp(ZP.C(ZP.D(ZP.F(currBounds.F, ZP.F(ZP.D(bottom), currBounds.E)), currBounds.F), ZP.D(source.height)), ZP.D(XQ.C(44276)), ZP.D(source.height - XQ.C(44280))));
			int srcHeight = srcBottom - srcTop;
			int srcLeft = EQ.RoundToInt(EQ.Clamp(ZP.C(ZP.D(ZP.F(ZP.D(left), currBounds.C), currBounds.E), ZP.D(source.width)), ZP.D(XQ.C(44284)), ZP.D(source.width - XQ.C(44288))));
			int srcRight = EQ.RoundToInt(EQ.Clamp(ZP.C(ZP.D(ZP.F(ZP.D(right), currBounds.C), currBounds.E), ZP.D(source.width)), ZP.D(XQ.C(44292)), ZP.D(source.width - XQ.C(44296))));
			for (int y = top; y <= bottom; y += XQ.C(44312))
			{
				// Rows flip, since y counts from the top and texture rows count from the bottom:
				// stride 10, lastRow 9, left 3 and y 2 give dest (9 - 2) * 10 + 3 = 73.
				int dest = (lastRow - y) * stride + left;
				// The source row is proportional to y's place in the span: srcTop 0, srcHeight 50,
				// height 100 and y - top 40 give row 50 * 40 / 100 = 20.
				int rowStart = (srcTop + srcHeight * (y - top) / height) * source.width;
				int srcStart = rowStart + srcLeft;
				int srcEnd = rowStart + srcRight;
				int srcWidth = srcEnd - srcStart;
				for (int x = XQ.C(44300); x <= width; x += XQ.C(44308))
				{
					int src = srcStart + srcWidth * x / width;
					// A source pixel at least as opaque as the pixel already there becomes
					// fillColour; only less opaque source pixels are copied.
					pixels[dest] = ((sourcePixels[src].a >= pixels[dest].a) ? fillColour : sourcePixels[src]);
					dest += XQ.C(44304);
				}
			}
			result.SetPixels32(pixels);
			result.Apply();
			return result;
		}

		/// <summary>
		/// Each index gets a size and stretch flag from the switch, which are scaled by Stage
		/// factors. A texture is then built from sources[i], so sources needs an entry at every
		/// index the loop visits.
		/// </summary>
		public void C(Texture2D[] sources)
		{
			BQ size = BQ.D(Vector2.zero);
			Color32 fillColour = new Color32((byte)XQ.C(44316), (byte)XQ.C(44320), (byte)XQ.C(44324), (byte)XQ.C(44328));
			bool stretch = XQ.C(44332) != 0;
			for (int i = XQ.C(44336); i < XQ.C(44476); i += XQ.C(44472))
			{
				switch ((AK)i)
				{
				case AK.E:
					size = new BQ(ZP.D(XQ.C(44340)), ZP.D(XQ.C(44344)));
					stretch = (XQ.C(44348) != 0);
					break;
				case AK.F:
					size = new BQ(ZP.D(XQ.C(44352)), ZP.D(XQ.C(44356)));
					stretch = (XQ.C(44360) != 0);
					break;
				case AK.G:
					size = new BQ(ZP.D(XQ.C(44364)), ZP.D(XQ.C(44368)));
					stretch = (XQ.C(44372) != 0);
					break;
				case AK.H:
					size = new BQ(ZP.D(XQ.C(44376)), ZP.D(XQ.C(44380)));
					stretch = (XQ.C(44384) != 0);
					break;
				case AK.I:
					size = new BQ(ZP.D(XQ.C(44388)), ZP.D(XQ.C(44392)));
					stretch = (XQ.C(44396) != 0);
					break;
				case AK.J:
					size = new BQ(ZP.D(XQ.C(44400)), ZP.D(XQ.C(44404)));
					stretch = (XQ.C(44408) != 0);
					break;
				case AK.K:
					size = new BQ(ZP.D(XQ.C(44412)), ZP.D(XQ.C(44416)));
					stretch = (XQ.C(44420) != 0);
					break;
				case AK.L:
					size = new BQ(ZP.D(XQ.C(44424)), ZP.D(XQ.C(44428)));
					stretch = (XQ.C(44432) != 0);
					break;
				case AK.M:
				{
					ZP offsetFactor = ZP.D(XQ.C(44436));
					size = new BQ(ZP.D(XQ.C(44440)), ZP.E(ZP.D(XQ.C(44444)), ZP.C(ZP.F(ZP.D(Stage.FixY, Stage.FixX), ZP.D(XQ.C(44448))), offsetFactor)));
					stretch = (XQ.C(44452) != 0);
					break;
				}
				case AK.N:
					size = new BQ(ZP.D(XQ.C(44456)), ZP.D(XQ.C(44460)));
					stretch = (XQ.C(44464) != 0);
					break;
				}
				size = ((!stretch) ? new BQ(ZP.C(size.x, Stage.FixX), ZP.C(size.y, Stage.FixY)) : new BQ(ZP.C(size.x, Stage.FixX), ZP.C(size.y, Stage.FixNoStretch)));
				m_overlayTextures[i] = new FastTexture(C(sources[i], size, stretch, fillColour), XQ.csv(44468));
			}
		}

		public void C(DC world, JJ fadeSource, bool withOverlay, int layer)
		{
			m_fadeSource = fadeSource;
			m_backdrop = world.Rectangles.C<MB>();
			m_backdrop.set_F(Color.black);
			m_backdrop.T();
			m_backdrop.set_E(layer);
			m_backdrop.set_C(ZP.D(XQ.csv(44480)));
			if (withOverlay)
			{
				m_overlaySprite = world.Sprites.C<TB>();
				m_overlaySprite.Texture = m_overlayTextures[XQ.C(44484)];
				m_overlaySprite.T();
				m_overlaySprite.set_D(new BQ(ZP.D(Stage.ScreenWidth / XQ.C(44488)), ZP.D(Stage.ScreenHeight / XQ.C(44492))));
				m_overlaySprite.set_E(layer);
				m_overlaySprite.set_C(ZP.D(XQ.csv(44496)));
			}
		}

		/// <summary>
		/// Kinds below a table threshold get a null texture; all others index m_overlayTextures
		/// directly.
		/// </summary>
		public void C(AK overlay)
		{
			m_overlay = overlay;
			int index = (int)overlay;
			FastTexture texture = (index < XQ.C(44500)) ? null : m_overlayTextures[index];
			m_overlaySprite.Texture = texture;
			C();
			ApplyAlpha();
		}

		public void D()
		{
			m_overlay = (AK)XQ.C(44504);
			m_overlaySprite.Texture = null;
			C();
		}

		/// <summary>
		/// m_pulse must be assigned through Pulse first; its InvValue forms the pulse term, which
		/// is combined with E() and AlphaScale.
		/// </summary>
		protected ZP GetPulsedAlpha()
		{
			ZP pulse = ZP.F(ZP.D(XQ.C(44508)), EQ.Pow(m_pulse.InvValue, ZP.D(XQ.csv(44512))));
			ZP alpha = ZP.C(ZP.C(E(), pulse), AlphaScale);
			return alpha;
		}

		/// <summary>
		/// m_fadeSource is set only by the setup call, so that call must come before this one.
		/// </summary>
		protected ZP E()
		{
			ZP alpha = m_fadeSource.C;
			return ZP.D(ZP.E(Global.Consts.Tutorial.BasicOverlayAlpha, alpha), ZP.D(XQ.csv(44516)));
		}
	}
}
