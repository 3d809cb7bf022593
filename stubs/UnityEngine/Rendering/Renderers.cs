// Stand-in for Unity's renderers, Mesh, MeshFilter and Light: they keep the values they are given; nothing is drawn.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		protected virtual Bounds localBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds { get { var b = localBounds; return Physics.WorldBox(transform, b.center, b.size); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		protected override Bounds localBounds { get { return sprite ? sprite.bounds : base.localBounds; } }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Returns sharedMesh itself, unlike Unity, which first gives the filter its own copy of
		/// it.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		/// <summary>
		/// Setting triangles leaves bounds as they are, while Unity recalculates bounds when
		/// triangles are assigned.
		/// </summary>
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Bounds bounds;

		public Vector3[] vertices
		{
			get { return m_Vertices; }
			set { m_Vertices = value ?? new Vector3[0]; RecalculateBounds(); }
		}

		public void RecalculateBounds()
		{
			var b = new Bounds(m_Vertices.Length > 0 ? m_Vertices[0] : Vector3.zero, Vector3.zero);
			foreach (var v in m_Vertices) b.Encapsulate(v);
			bounds = b;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}
}
