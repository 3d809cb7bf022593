// Stand-in for Unity's message calls: finds a script's method by name through reflection, private ones too.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			return cache[(type, name)] = found;
		}

		internal static object Send(object target, string name, object arg = null)
		{
			var m = Find(target.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}
}
