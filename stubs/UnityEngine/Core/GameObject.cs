// Stand-in for Unity's GameObject: components, activation with Awake/OnEnable/OnDisable, tags, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset, keep;
		bool active = true;

		public GameObject(string name, params Type[] types) : this(name, false)
		{
			foreach (var t in types) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			components.Add(new Transform { gameObject = this });
			if (!asset) Scene.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !isAsset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = Hierarchy().Where(g => g.activeInHierarchy).ToList();
			active = value;
			if (value)
				Scene.Activate(Hierarchy().Where(g => g.activeInHierarchy && !before.Contains(g)));
			else
				foreach (var g in before.Where(g => !g.activeInHierarchy)) g.Deactivated();
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (var child in transform.children.ToArray())
				foreach (var g in child.gameObject.Hierarchy()) yield return g;
		}

		internal void Deactivated()
		{
			foreach (var c in components.ToArray())
				if (c is Behaviour b && b.awakened && b.enabled) Messages.Send(b, "OnDisable");
			Scene.StopCoroutines(c => c.owner.gameObject == this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			if (type == typeof(RectTransform) && !(transform is RectTransform))
			{
				var rect = new RectTransform { gameObject = this };
				rect.CopyFrom(transform);
				rect.ReplaceIn(transform);
				components[0] = rect;
				return rect;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Scene.Activate(new[] { c });
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Branch(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		IEnumerable<GameObject> Branch(bool includeInactive)
		{
			if (!includeInactive && (!active || !isAsset && !activeInHierarchy)) yield break;
			yield return this;
			foreach (var child in transform.children.ToArray())
				foreach (var g in child.gameObject.Branch(includeInactive)) yield return g;
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.components.OfType<T>().FirstOrDefault();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (var c in components.ToArray())
					if (c is MonoBehaviour && Messages.Find(c.GetType(), methodName) != null)
					{
						received = true;
						Messages.Send(c, methodName, value);
					}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (var go in Scene.objects.ToArray())
				if (go.activeInHierarchy && (go.name == name || name.Contains("/") && go.Path().EndsWith(name.TrimStart('/'))))
					return go;
			return null;
		}
		internal string Path() { return transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name; }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}
}
