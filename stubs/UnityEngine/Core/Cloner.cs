// Stand-in for Unity's serialization as Instantiate uses it: which fields are serialized, and the deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject), typeof(object) };

		internal static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericTypeDefinition && !(typeof(IEnumerable).IsAssignableFrom(t));
		}

		internal static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var found)) return found;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && !engineBases.Contains(t); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(Own))
					if (!f.IsInitOnly && !f.IsNotSerialized && Serializable(f.FieldType)
						&& (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						list.Add(f);
			}
			return fieldCache[type] = list.ToArray();
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<object, object>();
			if (original is ScriptableObject so)
			{
				var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				CopyFields(so, copy, map);
				copy.name = so.name + "(Clone)";
				copy.Enabled();
				return copy;
			}
			var source = original as GameObject ?? ((Component)original).gameObject;
			var root = CopyTree(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			root.name = source.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			Scene.Activate(root.Hierarchy().Where(g => g.activeInHierarchy));
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go;
			if (source.transform is RectTransform) go.AddComponent<RectTransform>();
			go.transform.CopyFrom(source.transform);
			map[source.transform] = go.transform;
			foreach (var c in source.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				if (c is Behaviour b && !b.enabled) ((Behaviour)n).SetEnabledSilently(false);
				go.components.Add(n);
				map[c] = n;
			}
			foreach (var child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		internal static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (var f in Fields(source.GetType())) f.SetValue(target, Copy(f.GetValue(source), map));
		}

		static object Copy(object value, Dictionary<object, object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
				case string _: return value;
				case UnityEventBase e:
					var ev = (UnityEventBase)Activator.CreateInstance(e.GetType(), true);
					foreach (var p in e.persistent) ev.AddPersistent((Object)Copy(p.Key, map), p.Value);
					return ev;
				case Array a:
					var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), map), i);
					return array;
				case IList l:
					var list = (IList)Activator.CreateInstance(l.GetType());
					foreach (var item in l) list.Add(Copy(item, map));
					return list;
			}
			if (value.GetType().IsValueType) return value;
			var copy = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, copy, map);
			return copy;
		}
	}
}
