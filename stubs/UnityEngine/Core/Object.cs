// Stand-in for Unity's UnityEngine.Object: names, Unity's null rules, Instantiate, Destroy and Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, position, rotation);
		}
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj) Scene.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj) { Scene.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Scene.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
