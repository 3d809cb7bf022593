// Stand-in for Unity's rendering assets and calls (Material, Shader, textures, Sprite, Font, Graphics, Gizmos): values only; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		Shader() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader) { }

		T Get<T>(string key, T fallback) { return values.TryGetValue(key, out var v) && v is T t ? t : fallback; }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
	}

	public class Texture : Object
	{
	}

	// A blank texture of the given size.
	public class Texture2D : Texture
	{
		/// <summary>
		/// The size is not kept here, while Unity's Texture2D reports it as width and height.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
		}

		public Bounds bounds
		{
			get
			{
				var size = new Vector3(rect.width, rect.height, 0f) / pixelsPerUnit;
				var center = new Vector3(rect.width * 0.5f - pivot.x, rect.height * 0.5f - pivot.y, 0f) / pixelsPerUnit;
				return new Bounds(center, size);
			}
		}
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class Graphics
	{
		/// <summary>
		/// Leaves dest unchanged, unlike Unity, which renders source into dest through the
		/// material.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
