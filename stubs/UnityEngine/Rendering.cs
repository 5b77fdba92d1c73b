// Stands in for the engine's rendering, animation, cloth and immediate-mode GUI: values are held, nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		private static int s_nextId;

		private readonly int m_id = ++s_nextId;

		internal int m_width;

		internal int m_height;

		private TextureWrapMode m_wrapMode;

		public int width
		{
			get { return m_width; }
		}

		public int height
		{
			get { return m_height; }
		}

		public TextureWrapMode wrapMode
		{
			get { return m_wrapMode; }
			set { m_wrapMode = value; }
		}

		/// <summary>A number no other texture has.</summary>
		public int GetNativeTextureID()
		{
			return m_id;
		}
	}

	/// <summary>A texture with its pixels in memory (rows from the bottom up); a blank one is all clear.</summary>
	public sealed class Texture2D : Texture
	{
		private Color32[] m_pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_width = width;
			m_height = height;
			m_pixels = new Color32[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < m_width && y < m_height)
			{
				m_pixels[y * m_width + x] = color.ToColor32();
			}
		}

		public Color32[] GetPixels32()
		{
			return (Color32[])m_pixels.Clone();
		}

		public void SetPixels32(Color32[] colors)
		{
			Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length));
		}

		/// <summary>The colour at u, v (0..1 across the texture), blended from the four nearest pixels.</summary>
		public Color GetPixelBilinear(float u, float v)
		{
			if (m_pixels.Length == 0)
			{
				return new Color(0f, 0f, 0f, 0f);
			}
			float fx = u * m_width - 0.5f, fy = v * m_height - 0.5f;
			int x0 = Mathf.FloorToInt(fx), y0 = Mathf.FloorToInt(fy);
			float tx = fx - x0, ty = fy - y0;
			Color bottom = Color.Lerp(Pixel(x0, y0), Pixel(x0 + 1, y0), tx);
			Color top = Color.Lerp(Pixel(x0, y0 + 1), Pixel(x0 + 1, y0 + 1), tx);
			return Color.Lerp(bottom, top, ty);
		}

		private Color Pixel(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Clamp)
			{
				x = Mathf.Clamp(x, 0, m_width - 1);
				y = Mathf.Clamp(y, 0, m_height - 1);
			}
			else
			{
				x = ((x % m_width) + m_width) % m_width;
				y = ((y % m_height) + m_height) % m_height;
			}
			return m_pixels[y * m_width + x].ToColor();
		}

		/// <summary>Nothing is drawn, so the screen holds nothing to read: the texture keeps its pixels.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		/// <summary>The pixels as an 8-bit RGBA PNG image (rows from the top down, as PNG stores them).</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				for (int y = m_height - 1; y >= 0; y--)
				{
					zlib.WriteByte(0);
					for (int x = 0; x < m_width; x++)
					{
						Color32 c = m_pixels[y * m_width + x];
						zlib.Write(new byte[] { c.r, c.g, c.b, c.a }, 0, 4);
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, (uint)m_width);
			BigEndian(header, 4, (uint)m_height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			BigEndian(chunk, 0, (uint)data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
			Array.Copy(data, 0, chunk, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < data.Length + 8; i++)
			{
				crc ^= chunk[i];
				for (int bit = 0; bit < 8; bit++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			BigEndian(chunk, data.Length + 8, ~crc);
			png.Write(chunk, 0, chunk.Length);
		}

		private static void BigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}

		/// <summary>
		/// In Unity, passing true for makeNoLongerReadable frees the in-memory pixels so later
		/// reads fail; here they stay readable. None of these overloads uploads anything.
		/// </summary>
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		DXT1 = 10,
		DXT5 = 12,
		RGBA4444 = 13,
		BGRA32 = 14,
		PVRTC_RGB2 = 30,
		PVRTC_RGBA2 = 31,
		PVRTC_RGB4 = 32,
		PVRTC_RGBA4 = 33,
		ETC_RGB4 = 34,
		ATC_RGB4 = 35,
		ATC_RGBA8 = 36
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public sealed class Shader : Object
	{
		/// <summary>Every shader name stands for a blank shader.</summary>
		public static Shader Find(string name)
		{
			// Unity's Shader.Find returns null for a name it does not know, but this stub returns
			// a new shader for every name.
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	/// <summary>A shader with named colour and texture values.</summary>
	public class Material : Object
	{
		private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		private readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

		private Shader m_shader;

		public Material(Shader shader)
		{
			m_shader = shader;
		}

		public Shader shader
		{
			get { return m_shader; }
			set { m_shader = value; }
		}

		public Color color
		{
			get { Color c; return m_colors.TryGetValue("_Color", out c) ? c : Color.white; }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { Texture t; return m_textures.TryGetValue("_MainTex", out t) ? t : null; }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string propertyName, Color color)
		{
			m_colors[propertyName] = color;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			m_textures[propertyName] = texture;
		}

		public bool SetPass(int pass)
		{
			// This stub always returns true, whereas Unity returns false when the pass cannot be
			// set up.
			return true;
		}
	}

	public sealed class Mesh : Object
	{
		private Vector3[] m_vertices = new Vector3[0];

		private Vector2[] m_uv = new Vector2[0];

		private int[] m_triangles = new int[0];

		private Color[] m_colors = new Color[0];

		private Bounds m_bounds;

		/// <summary>Setting the vertices recomputes the bounds around them.</summary>
		public Vector3[] vertices
		{
			// Unity hands back a copy of the vertex array, so editing the result changes nothing
			// there. This stub returns the stored array itself, and uv, triangles and colors below
			// do the same.
			get { return m_vertices; }
			set
			{
				m_vertices = value;
				if (value.Length == 0)
				{
					m_bounds = new Bounds();
					return;
				}
				Vector3 min = value[0], max = value[0];
				foreach (Vector3 v in value)
				{
					min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
					max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
				}
				m_bounds = new Bounds((min + max) * 0.5f, max - min);
			}
		}

		public Vector2[] uv
		{
			get { return m_uv; }
			set { m_uv = value; }
		}

		public int[] triangles
		{
			get { return m_triangles; }
			set { m_triangles = value; }
		}

		public Color[] colors
		{
			get { return m_colors; }
			set { m_colors = value; }
		}

		public Bounds bounds
		{
			get { return m_bounds; }
		}

		public void Clear()
		{
			vertices = new Vector3[0];
			m_uv = new Vector2[0];
			m_triangles = new int[0];
			m_colors = new Color[0];
		}
	}

	/// <summary>Holds a mesh; a blank one when none was given.</summary>
	public sealed class MeshFilter : Component
	{
		private Mesh m_mesh;

		public Mesh mesh
		{
			get { return m_mesh ?? (m_mesh = new Mesh()); }
			set { m_mesh = value; }
		}
	}

	/// <summary>Holds a material; a blank one when none was given.</summary>
	public class Renderer : Component
	{
		private Material m_material;

		public Material material
		{
			get { return m_material ?? (m_material = new Material(null)); }
			set { m_material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		private Transform[] m_bones = new Transform[0];

		public Transform[] bones
		{
			get { return m_bones; }
			set { m_bones = value; }
		}
	}

	public sealed class ClothRenderer : Renderer
	{
	}

	public sealed class Light : Behaviour
	{
		private Color m_color = Color.white;

		private float m_shadowStrength = 1f;

		public Color color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public float shadowStrength
		{
			get { return m_shadowStrength; }
			set { m_shadowStrength = value; }
		}
	}

	public static class RenderSettings
	{
		private static Color s_ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);

		public static Color ambientLight
		{
			get { return s_ambientLight; }
			set { s_ambientLight = value; }
		}
	}

	/// <summary>Immediate-mode drawing; nothing is drawn.</summary>
	public static class GL
	{
		public const int QUADS = 7;

		public static void PushMatrix()
		{
		}

		public static void PopMatrix()
		{
		}

		public static void LoadPixelMatrix(float left, float right, float bottom, float top)
		{
		}

		public static void Begin(int mode)
		{
		}

		public static void End()
		{
		}

		public static void Color(Color c)
		{
		}

		public static void TexCoord2(float x, float y)
		{
		}

		public static void Vertex(Vector3 v)
		{
		}
	}

	public static class Graphics
	{
		public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation)
		{
		}
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			private Vector3 m_position;

			private float m_lifetime;

			private Color32 m_color;

			private float m_size;

			public Vector3 position
			{
				get { return m_position; }
				set { m_position = value; }
			}

			public float lifetime
			{
				get { return m_lifetime; }
				set { m_lifetime = value; }
			}

			public Color32 color
			{
				get { return m_color; }
				set { m_color = value; }
			}

			public float size
			{
				get { return m_size; }
				set { m_size = value; }
			}
		}

		public void SetParticles(Particle[] particles, int size)
		{
		}
	}

	public class Collider : Component
	{
	}

	public sealed class BoxCollider : Collider
	{
		private Vector3 m_size = Vector3.one;

		private Vector3 m_center;

		public Vector3 size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		public Vector3 center
		{
			get { return m_center; }
			set { m_center = value; }
		}
	}

	public class Cloth : Component
	{
		private Vector3 m_externalAcceleration;

		private float m_thickness = 0.2f;

		public Vector3 externalAcceleration
		{
			get { return m_externalAcceleration; }
			set { m_externalAcceleration = value; }
		}

		public float thickness
		{
			get { return m_thickness; }
			set { m_thickness = value; }
		}
	}

	/// <summary>Cloth that holds its values; no simulation.</summary>
	public sealed class InteractiveCloth : Cloth
	{
		private float m_density = 1f;

		private Mesh m_mesh;

		public float density
		{
			get { return m_density; }
			set { m_density = value; }
		}

		public Mesh mesh
		{
			get { return m_mesh ?? (m_mesh = new Mesh()); }
			set { m_mesh = value; }
		}

		public void AttachToCollider(Collider collider)
		{
		}
	}

	/// <summary>Animations whose clips are blank: they have no length, so none is ever playing.</summary>
	public sealed class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				// Unity gives null for a name with no clip, but this stub creates and keeps a new
				// state for any name.
				AnimationState state;
				if (!m_states.TryGetValue(name, out state))
				{
					state = new AnimationState();
					m_states[name] = state;
				}
				return state;
			}
		}

		public bool isPlaying
		{
			get { return false; }
		}

		public bool Play(string animation)
		{
			// This stub always returns true, while Unity returns false when no animation of that
			// name exists.
			return true;
		}

		public void CrossFade(string animation)
		{
		}

		public void Rewind()
		{
		}

		public void Sample()
		{
		}
	}

	public sealed class AnimationState
	{
		private float m_speed = 1f;

		private float m_normalizedSpeed;

		public float speed
		{
			get { return m_speed; }
			set { m_speed = value; }
		}

		public float normalizedSpeed
		{
			get { return m_normalizedSpeed; }
			set { m_normalizedSpeed = value; }
		}
	}

	/// <summary>Immediate-mode GUI: no one types, so fields give back the text they are given.</summary>
	public static class GUI
	{
		private static readonly GUISkin s_skin = new GUISkin();

		public static GUISkin skin
		{
			get { return s_skin; }
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			return text;
		}

		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style)
		{
			return password;
		}
	}

	public sealed class GUISkin : Object
	{
		private readonly GUIStyle m_textField = new GUIStyle();

		public GUIStyle textField
		{
			get { return m_textField; }
		}
	}

	public class GUIStyle
	{
		private TextAnchor m_alignment;

		private int m_fontSize;

		private FontStyle m_fontStyle;

		public TextAnchor alignment
		{
			get { return m_alignment; }
			set { m_alignment = value; }
		}

		public int fontSize
		{
			get { return m_fontSize; }
			set { m_fontSize = value; }
		}

		public FontStyle fontStyle
		{
			get { return m_fontStyle; }
			set { m_fontStyle = value; }
		}
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}
}
