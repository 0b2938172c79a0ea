// Stand-in for the Unity engine: graphics values that are kept and read back; nothing is drawn.
namespace UnityEngine
{
	/// <summary>An RGBA colour.</summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }

		internal static Color White { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	/// <summary>A point in space.</summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	/// <summary>A screen rectangle.</summary>
	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }
	}

	/// <summary>A material; keeps its colour.</summary>
	public class Material : Object
	{
		private Color m_Color = Color.White;

		internal Material()
		{
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	/// <summary>Draws a mesh; keeps its material.</summary>
	public class Renderer : Component
	{
		private Material m_Material;

		public Material material
		{
			get { return m_Material ?? (m_Material = new Material()); }
			set { m_Material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	/// <summary>What clicks hit: Engine.SendClick sends OnMouseUp only to objects that have one.</summary>
	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	/// <summary>A texture's size and filter.</summary>
	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public int width { get { return m_Width; } }

		public int height { get { return m_Height; } }

		public FilterMode filterMode { get; set; }
	}

	/// <summary>A texture of a given size; its pixels are not kept, as nothing is drawn.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			filterMode = FilterMode.Bilinear;
		}

		public void SetPixel(int x, int y, Color color)
		{
		}

		public void Apply()
		{
		}
	}

	/// <summary>Immediate-mode GUI: the colour is kept; drawing does nothing.</summary>
	public static class GUI
	{
		private static Color s_Color = Color.White;

		public static Color color
		{
			get { return s_Color; }
			set { s_Color = value; }
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	/// <summary>A fixed 1280x720 screen.</summary>
	public static class Screen
	{
		public static int width { get { return 1280; } }

		public static int height { get { return 720; } }
	}
}
