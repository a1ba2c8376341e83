// Stand-in for the engine's assets (TextAsset, Texture, Texture2D, RenderTexture, Material, Shader, Mesh, MeshFilter, AudioClip) and Graphics.Blit: they hold data, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset() : this("") { }
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public class Texture : Object
	{
		public int width = 4, height = 4;
	}

	public class Texture2D : Texture { }

	public class RenderTexture : Texture
	{
		public RenderTexture() { }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		public bool isSupported { get { return true; } }
		/// <summary>
		/// Any name gives a new shader; Unity gives null for one it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;
		public readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// SetFloat and SetVector values are not copied; Unity's copy constructor copies every
		/// property.
		/// </summary>
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		public void SetFloat(string property, float value) { properties[property] = value; }
		public void SetVector(string property, Vector4 value) { properties[property] = value; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		Mesh shared;
		public Mesh sharedMesh { get { return shared; } set { shared = value; } }
		/// <summary>
		/// Returns the shared mesh itself; Unity duplicates it on first access.
		/// </summary>
		public Mesh mesh { get { if (shared == null) shared = new Mesh(); return shared; } set { shared = value; } }
	}

	public static class Graphics
	{
		/// <summary>How many blits have run, and the last one's material: all that is kept of a frame.</summary>
		public static int blitCount;
		public static Material lastBlitMaterial;

		public static void Blit(RenderTexture source, RenderTexture destination) { Blit(source, destination, null); }
		public static void Blit(RenderTexture source, RenderTexture destination, Material material)
		{
			blitCount++;
			lastBlitMaterial = material;
		}
	}
}
