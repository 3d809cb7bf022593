// Stand-in for Unity's renderers, Mesh, MeshFilter and Light: they keep the values they are given; nothing is drawn.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public Material[] sharedMaterials = new Material[0];
		[NonSerialized] bool instanced;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new[] { value }; instanced = false; }
		}

		// Like Unity, the first read of material(s) gives this renderer its own copies.
		public Material[] materials
		{
			get
			{
				if (!instanced) sharedMaterials = Array.ConvertAll(sharedMaterials, m => m ? new Material(m) : m);
				instanced = true;
				return sharedMaterials;
			}
			set { sharedMaterials = value; instanced = true; }
		}

		public Material material
		{
			get { var m = materials; return m.Length > 0 ? m[0] : null; }
			set { materials = new[] { value }; }
		}

		protected virtual Bounds localBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds { get { var b = localBounds; return Physics.WorldBox(transform, b.center, b.size); } }
	}

	public class MeshRenderer : Renderer
	{
		protected override Bounds localBounds
		{
			get { var f = GetComponent<MeshFilter>(); return f && f.sharedMesh ? f.sharedMesh.bounds : base.localBounds; }
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		protected override Bounds localBounds { get { return sharedMesh ? sharedMesh.bounds : base.localBounds; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		protected override Bounds localBounds { get { return sprite ? sprite.bounds : base.localBounds; } }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public Color[] colors = new Color[0];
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

		public void RecalculateNormals()
		{
			var n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				var face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += face; n[b] += face; n[c] += face;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			triangles = new int[0];
			uv = new Vector2[0];
			normals = new Vector3[0];
			colors = new Color[0];
			bounds = default(Bounds);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float range = 10f;
		public Color color = Color.white;
	}
}
