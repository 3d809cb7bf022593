// Stand-in for Unity's Transform and RectTransform: local position, rotation and scale under a parent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		Quaternion m_LocalRotation = Quaternion.identity;
		// As in Unity, a zero quaternion (new Quaternion()) set on a transform counts as no rotation.
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = Quaternion.Dot(value, value) < Mathf.Epsilon ? Quaternion.identity : value; } }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		/// <summary>
		/// Multiplies the local scales up the chain, ignoring rotations between them; Unity derives
		/// lossyScale from the world matrix, so under a rotated parent with non-uniform scale the
		/// values differ.
		/// </summary>
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Scale then rotate then offset, with no shear; Unity's world matrix also shears points
		/// under rotated, non-uniformly scaled parents.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return rotation * Vector3.Scale(lossyScale, p) + position; }
		public Vector3 InverseTransformPoint(Vector3 p) { return Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale); }
		// Component-wise a / s, 0 along an axis scaled to 0.
		static Vector3 Divide(Vector3 a, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			localScale = Divide(scale, p == null ? Vector3.one : p.lossyScale);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its place here; Unity reorders root objects within the scene.
			if (parentTransform == null) return;
			var list = parentTransform.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}
		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo) { Rotate(Quaternion.Euler(eulers), relativeTo); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo) { Rotate(Quaternion.AngleAxis(angle, axis), relativeTo); }
		void Rotate(Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			var dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir);
		}

		internal virtual void CopyFrom(Transform other)
		{
			localPosition = other.localPosition;
			localRotation = other.localRotation;
			localScale = other.localScale;
		}
		internal void ReplaceIn(Transform old)
		{
			parentTransform = old.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (var c in children) c.parentTransform = this;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchoredPosition
		{
			// Returns localPosition as is, ignoring anchors and the parent's rect; in Unity
			// anchoredPosition is measured from the anchor reference point, so the two agree only
			// when that point is the parent's pivot.
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
		}

		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			if (!(other is RectTransform r)) return;
			anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta;
		}
	}
}
