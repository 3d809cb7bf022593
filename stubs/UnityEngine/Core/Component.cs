// Stand-in for Unity's Component, Behaviour and MonoBehaviour: lookups, enabled, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awakened, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awakened && gameObject.activeInHierarchy) Messages.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal void SetEnabledSilently(bool value) { isEnabled = value; }
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Scene.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			return Scene.StartCoroutine(this, (IEnumerator)Messages.Send(this, methodName));
		}
		public void StopCoroutine(Coroutine routine) { Scene.StopCoroutines(c => c.owner == this && c == routine); }
		public void StopCoroutine(IEnumerator routine) { Scene.StopCoroutines(c => c.owner == this && c.routine == routine); }
		public void StopAllCoroutines() { Scene.StopCoroutines(c => c.owner == this); }

		public void Invoke(string methodName, float time) { Scene.Invoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Scene.Invoke(this, methodName, time, repeatRate); }
	}
}
