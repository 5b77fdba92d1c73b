/*
 * Draws a scene's sprites, text labels and solid boxes as textured quads through Unity's
 * immediate-mode GL API. Initialize must run first, because it fills the quad pool and creates the
 * white texture and both materials. C(scene) walks the scene's nodes in order and collects quads
 * in a reusable pool. It flushes the pool and rebinds a material whenever a node's batch key
 * changes, then flushes once more at the end.
 */
using A;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class GM
	{
		protected int m_batchCount = 0;
		
		protected Material m_material2D = null;
		
		protected Material m_material3D = null;
		
		protected Material m_currentMaterial = null;
		
		protected List<Mesh> m_meshes = new List<Mesh>();
		
		/// <summary>
		/// Preallocated pool; Initialize fills it with Quad objects and must run before drawing.
		/// </summary>
		protected Quad[] m_quads = new Quad[30000];
		
		/// <summary>
		/// NextQuad returns the slot at this index without advancing it, and only CommitQuad
		/// advances it. A slot that is fetched but not committed is handed out again.
		/// </summary>
		protected int m_quadCount = 0;
		
		protected ZP m_screenWidth = default;
		
		protected ZP m_screenHeight = default;
		
		protected FastTexture m_whiteTexture = null;

        protected static bool s_enabled = true;

		/// <summary>
		/// When full, the pool grows by 5000 slots. Existing quads are copied and only the new
		/// slots are constructed.
		/// </summary>
		protected Quad NextQuad()
		{
			if (m_quads.Length == m_quadCount)
			{
				Quad[] grown = new Quad[m_quads.Length + 5000];
				for (int i = 0; i < m_quads.Length; i += 1)
				{
					grown[i] = m_quads[i];
				}
				for (int i = m_quads.Length; i < grown.Length; i += 1)
				{
					grown[i] = new Quad();
				}
				m_quads = grown;
			}
			return m_quads[m_quadCount];
		}
		
		
		public GM()
		{
		}
		
		public void Initialize()
		{
			m_screenWidth = ZP.D( Stage.ScreenWidth );
			m_screenHeight = ZP.D( Stage.ScreenHeight );
			for (int i = 0; i < m_quads.Length; i += 1)
			{
				m_quads[i] = new Quad();
			}
			// A 4x4 all-white texture serves nodes without their own texture, such as boxes, so
			// their colour comes only from the vertex tint.
			Texture2D whitePixels = new Texture2D( 4, 4, TextureFormat.RGBA32, false );
			for (int y = 0; y < 4; y += 1)
			{
				for (int x = 0; x < 4; x += 1)
				{
					whitePixels.SetPixel(x, y, Color.white);
				}
			}
			whitePixels.Apply( true );
            m_whiteTexture = new FastTexture( whitePixels, 1);

            m_material2D = new Material(Shader.Find("A/Other/Color/VertextColorVertexAlphaBlendShader"));
            m_material3D = new Material(Shader.Find("A/Other/Color/VertextColorVertexAlphaBlendShader3D"));
		}
		
		/// <summary>
		/// With nothing pending, this returns before any GL or material call. Otherwise it draws
		/// the pending quads in pixel coordinates with the current material.
		/// </summary>
		protected void Flush()
		{
			if ( m_quadCount == 0 )
			{
				return;
			}
			GL.PushMatrix();
			m_currentMaterial.SetPass(0);
			GL.LoadPixelMatrix( 0, Stage.ScreenWidth - 1, 0, Stage.ScreenHeight - 1 );
			// Each quad sends its corners as top-left, top-right, bottom-right, bottom-left, with
			// VMax paired to the top edge and VMin to the bottom.
			GL.Begin( GL.QUADS );
			for (int i = 0; i < m_quadCount; i += 1)
			{
				Quad f = m_quads[i];
				GL.Color( f.Tint );
				GL.TexCoord2( f.UMin.ToFloat(), f.VMax.ToFloat() );
				GL.Vertex( f.TopLeft );
				GL.Color( f.Tint );
				GL.TexCoord2( f.UMax.ToFloat(), f.VMax.ToFloat() );
				GL.Vertex( f.TopRight );
				GL.Color( f.Tint );
				GL.TexCoord2( f.UMax.ToFloat(), f.VMin.ToFloat() );
				GL.Vertex( f.BottomRight );
				GL.Color( f.Tint );
				GL.TexCoord2( f.UMin.ToFloat(), f.VMin.ToFloat() );
				GL.Vertex( f.BottomLeft );
			}
			GL.End();
			GL.PopMatrix();
			m_quadCount = 0;
		}
		
		/// <summary>
		/// Counts the quad prepared by NextQuad. For atlas textures, it first rewrites the four UVs
		/// using the texture's UVRect origin and size.
		/// </summary>
		protected void CommitQuad(FastTexture texture, Quad quad)
		{
			if (texture.InAtlas)
			{
				Rect uvRect = texture.UVRect;
				quad.UMin = ZP.E( ZP.D( uvRect.xMin ), ZP.C( quad.UMin, ZP.D( uvRect.width ) ) ); 
				quad.VMin = ZP.E( ZP.D( uvRect.yMin ), ZP.C( quad.VMin, ZP.D( uvRect.height ) ) ); 
				quad.UMax = ZP.E( ZP.D( uvRect.xMin ), ZP.C( quad.UMax, ZP.D( uvRect.width ) ) ); 
				quad.VMax = ZP.E( ZP.D( uvRect.yMin ), ZP.C( quad.VMax, ZP.D( uvRect.height ) ) ); 
			}
			m_quadCount += 1;
		}
		
		/// <summary>
		/// Picks the texture: the white texture by default, the sprite's texture for TB, or the
		/// font texture for WB. It sets that texture on one of two materials.
		/// </summary>
		protected void BindMaterial(K node)
		{
			FastTexture texture = m_whiteTexture;
			TB sprite = node as TB;
			if ( sprite != null )
			{
				texture = sprite.N;
			}
			WB label = node as WB;
			if ( label != null )
			{
				texture = label.N.Texture;
			}
			EShader shader = texture.Shader;
			// Only _GUI3D selects the 3D material; every other shader value, including _GUI, uses
			// the 2D one.
			if ( shader == EShader._GUI || shader !=  EShader._GUI3D )
			{
				this.m_material2D.SetTexture( "_MainTex", texture.Texture );
				this.m_currentMaterial = this.m_material2D;
			}
			else
			{
                this.m_material3D.SetTexture("_MainTex", texture.Texture);
                this.m_currentMaterial = this.m_material3D;
			}
		}
		
		public void C(DC scene)
		{
			// When the active camera's N.O flag is set, nothing is drawn this call.
			if (scene.ActiveCamera != null && scene.ActiveCamera.N != null && scene.ActiveCamera.N.O)
			{
				return;
			}
			m_batchCount = 0;
			int currentBatchKey = 0;
			foreach (K node in scene.C())
			{
				// Consecutive nodes with the same key share one batch. A key change draws the
				// pending quads before the material changes.
				if (currentBatchKey != node.N)
				{
					this.Flush();
					this.BindMaterial(node);
					currentBatchKey = node.N;
				}
				TB sprite;
				WB label;
				MB box;
				if ((sprite = node as TB) != null)
				{
					Quad quad = this.NextQuad();
					Matrix4x4 matrix = sprite.N();
					float halfWidth = sprite.H.ToFloat() * 0.5f;
					float halfHeight = sprite.I.ToFloat() * 0.5f;
					quad.BottomLeft = matrix.MultiplyPoint(new Vector3(-halfWidth, -halfHeight, 0));
					quad.BottomRight = matrix.MultiplyPoint(new Vector3(halfWidth, -halfHeight, 0));
					quad.TopLeft = matrix.MultiplyPoint(new Vector3(-halfWidth, halfHeight, 0));
					quad.TopRight = matrix.MultiplyPoint(new Vector3(halfWidth, halfHeight, 0));
					quad.Tint = sprite.F;
					quad.UMin = ZP.D( 0.0f );
					quad.VMin = ZP.D( 0.0f );
					quad.UMax = ZP.D( 1.0f );
					quad.VMax = ZP.D( 1.0f );
					this.CommitQuad( sprite.N, quad );
				}
				else if ((label = node as WB) != null && label.N.Length > 0)
				{
					VO font = label.N;
					FastTexture fontTexture = font.Texture;
					float texelWidth = 1.0f / fontTexture.RealWidth;
					float texelHeight = 1.0f / fontTexture.RealHeight;
					string text = label.N;
					float width = label.H.ToFloat();
					float height = label.I.ToFloat();
					float left = -width * 0.5f;
					float top = -height * 0.5f;
					// Font measurements are scaled to fit the label box. For example, a label
					// width of 200 and a LineWidth of 100 give scaleX 2, so a glyph advance of 10
					// moves the pen 20.
					VO.UO textSize = font.C(text, 128);
					float scaleX = width / textSize.LineWidth;
					float scaleY = height / textSize.D;
					float penX = left;
					float penY = top;
					Matrix4x4 matrix = label.N();
					for (int i = 0; i < text.Length; i += 1)
					{
						char character = text[i];
						// Spaces, carriage returns and tabs use the glyph at index zero, so they
						// still advance the pen.
						if (text[i] == ' ' || text[i] == '\r' || text[i] == '\t')
						{
							character = '\0';
						}
						// Characters beyond the glyph table are skipped and do not advance the
						// pen. penY never changes, so everything stays on one line.
						if (character < font.Chars.Length)
						{
							VO.TO glyph = font.Chars[character];
							float offsetX = glyph.E * scaleX;
							float offsetY = glyph.F * scaleY;
							float advance = glyph.G * scaleX;
							float glyphWidth = glyph.Width * scaleX;
							float glyphHeight = glyph.Height * scaleY;
							Quad quad = this.NextQuad();
							// Y is negated, so glyph offsets and heights grow in the opposite
							// direction to the matrix's local Y.
							quad.BottomLeft = matrix.MultiplyPoint(new Vector3(penX + offsetX, -(penY + offsetY)));
							quad.BottomRight = matrix.MultiplyPoint(new Vector3(penX + offsetX + glyphWidth, -(penY + offsetY)));
							quad.TopLeft = matrix.MultiplyPoint(new Vector3(penX + offsetX, -(penY + offsetY + glyphHeight)));
							quad.TopRight = matrix.MultiplyPoint(new Vector3(penX + offsetX + glyphWidth, -(penY + offsetY + glyphHeight)));
							// Characters accepted by WM.C are drawn dark grey but keep the label's
							// alpha.
							if (WM.C(character))
							{
								quad.Tint = new Color(0.2f, 0.2f, 0.2f, label.F.a);
							}
							else
							{
								quad.Tint = label.F;
							}
							quad.UMin = ZP.D( glyph.C * texelWidth );
							quad.VMin = ZP.D( glyph.D * texelHeight );
							quad.UMax = ZP.D( ( glyph.C + glyph.Width ) * texelWidth );
							quad.VMax = ZP.D( ( glyph.D - glyph.Height ) * texelHeight );
							this.CommitQuad( fontTexture, quad );
							penX += advance;
						}
					}
				}
				else if ((box = node as MB) != null)
				{
					Quad quad = this.NextQuad();
					Matrix4x4 matrix = box.N();
					float halfWidth = box.H.ToFloat() * 0.5f;
					float halfHeight = box.I.ToFloat() * 0.5f;
					quad.BottomLeft = matrix.MultiplyPoint(new Vector3(-halfWidth, -halfHeight, 0));
					quad.BottomRight = matrix.MultiplyPoint(new Vector3(halfWidth, -halfHeight, 0));
					quad.TopLeft = matrix.MultiplyPoint(new Vector3(-halfWidth, halfHeight, 0));
					quad.TopRight = matrix.MultiplyPoint(new Vector3(halfWidth, halfHeight, 0));
					// Box alpha comes from box.C, not from the alpha of its colour.
					quad.Tint = new Color(box.F.r, box.F.g, box.F.b, box.C.ToFloat());
					// One texel of the white texture is combined with the 0 and 1 edges to form
					// the box's UVs.
					ZP texelU = ZP.D( 1.0f / m_whiteTexture.RealWidth );
					ZP texelV = ZP.D( 1.0f / m_whiteTexture.RealHeight );
					quad.UMin = ZP.E( ZP.D( 0.0f ), texelU );
					quad.VMin = ZP.E( ZP.D( 0.0f ), texelV );
					quad.UMax = ZP.F( ZP.D( 1.0f ), texelU );
					quad.VMax = ZP.F( ZP.D( 1.0f ), texelV );
					this.CommitQuad( m_whiteTexture, quad );
				}
			}
			this.Flush();
		}

		/// <summary>
		/// A pooled quad with its corners after transformation, UVs and tint. Every draw path sets
		/// all fields before committing, so values from earlier frames never carry over.
		/// </summary>
		protected sealed class Quad
		{
			public Vector3 BottomLeft;
			
			public Vector3 BottomRight;
			
			public Vector3 TopLeft;
			
			public Vector3 TopRight;
			
			public ZP UMin = default;
			
			public ZP UMax = default;
			
			public ZP VMin = default;
			
			public ZP VMax = default;
			
			public Color Tint ;
			
			public Quad()
			{
			}
		}
	}
}
