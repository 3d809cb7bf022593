// Stand-in for Unity's Camera: keeps the values it is given and projects points through its transform over the Screen; no rendering.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					var cam = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (cam && cam.enabled) return cam;
				}
				return null;
			}
		}

		Vector2 HalfSize(float z)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector2(h * aspect, h);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var h = HalfSize(p.z);
			var local = new Vector3((p.x / Screen.width * 2f - 1f) * h.x, (p.y / Screen.height * 2f - 1f) * h.y, p.z);
			return transform.position + transform.rotation * local;
		}
	}
}
