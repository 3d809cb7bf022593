// Stand-in for Unity's UnityEngine.Events: UnityEvents with persistent calls (from prefabs) and runtime listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();
		internal readonly List<Delegate> listeners = new List<Delegate>();

		public int GetPersistentEventCount() { return persistent.Count; }
		internal void AddPersistent(Object target, string method) { persistent.Add(new KeyValuePair<Object, string>(target, method)); }

		protected void Call(params object[] args)
		{
			foreach (var p in persistent.ToList())
			{
				if (!p.Key) continue;
				var m = p.Key.GetType().GetMethods().FirstOrDefault(x => x.Name == p.Value && x.GetParameters().Length == args.Length)
					?? p.Key.GetType().GetMethods().First(x => x.Name == p.Value && x.GetParameters().Length == 0);
				m.Invoke(p.Key, m.GetParameters().Length == 0 ? null : args);
			}
			foreach (var l in listeners.ToList()) l.DynamicInvoke(args);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke() { Call(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { Call(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { Call(arg0, arg1); }
	}
}
