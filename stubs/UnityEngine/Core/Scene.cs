// Stand-in for Unity's player loop: the scene's objects, Awake/OnEnable/Start, the frame's messages,
// coroutines, Invoke and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static class Scene
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Component> deferred;

		internal static void Clear()
		{
			objects = new List<GameObject>();
			pendingDestroys.Clear();
			coroutines.Clear();
			invokes.Clear();
			deferred = null;
		}

		internal static void Activate(IEnumerable<GameObject> gameObjects)
		{
			Activate(gameObjects.SelectMany(g => g.components).ToList());
		}

		internal static void Activate(IEnumerable<Component> components)
		{
			if (deferred != null) { deferred.AddRange(components); return; }
			foreach (var c in components.ToList())
			{
				if (!(c is Behaviour b) || b.destroyed || !c.gameObject.activeInHierarchy) continue;
				if (!b.awakened) { b.awakened = true; Messages.Send(b, "Awake"); }
				if (b.enabled && !b.destroyed && c.gameObject.activeInHierarchy) Messages.Send(b, "OnEnable");
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (var g in go.Hierarchy().Reverse().ToList())
				{
					if (g.activeInHierarchy) g.Deactivated();
					foreach (var c in g.components.ToArray()) DestroyComponent(c, false);
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.SetParent(null, false);
			}
			else if (obj is Component c)
			{
				// A Transform is silently left in place here; Unity also keeps it but logs an
				// error.
				if (c is Transform) return;
				if (c is Behaviour b && b.enabled && b.awakened && c.gameObject.activeInHierarchy) Messages.Send(b, "OnDisable");
				DestroyComponent(c, true);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool remove)
		{
			if (c is Behaviour b && b.awakened) Messages.Send(b, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour m) { StopCoroutines(r => r.owner == m); invokes.RemoveAll(i => i.owner == m); }
			if (remove) c.gameObject.components.Remove(c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			// On an inactive object this stub quietly hands back a finished coroutine; Unity logs
			// an error instead of starting it.
			if (routine == null || !owner.gameObject.activeInHierarchy) { c.done = true; return c; }
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(which).ToList()) { c.done = true; coroutines.Remove(c); }
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			c.waitFor = c.routine.Current;
			if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
			else if (c.waitFor is IEnumerator nested) c.waitFor = StartCoroutine(c.owner, nested);
			c.frame = Time.frameCount;
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (var c in coroutines.ToList())
				if (!c.done && c.owner && ready(c)) Advance(c);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour m && m.enabled && m.awakened && !m.destroyed && go.activeInHierarchy) yield return m;
		}

		static void Call(string message)
		{
			foreach (var m in Live()) if (m.started && Messages.Find(m.GetType(), message) != null) Messages.Send(m, message);
		}

		static void Starts()
		{
			foreach (var m in Live())
				if (!m.started && !DestroyedThisFrame(m))
				{
					m.started = true;
					if (Messages.Send(m, "Start") is IEnumerator routine) StartCoroutine(m, routine);
				}
		}

		// A script whose object (or an object above it) is to be destroyed at the end of this frame gets no Start.
		static bool DestroyedThisFrame(MonoBehaviour m)
		{
			foreach (var d in pendingDestroys)
				if (d.Value <= Time.time)
					for (var t = m.transform; t != null; t = t.parent)
						if ((object)d.Key == m || (object)d.Key == t.gameObject) return true;
			return false;
		}

		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			// The frame time is used uncapped; Unity limits deltaTime to Time.maximumDeltaTime, so
			// a long step here runs more fixed steps than Unity would.
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Starts();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Call("FixedUpdate");
				Physics.StepTriggers();
				Time.inFixedStep = false;
				Resume(c => c.waitFor is WaitForFixedUpdate);
			}
			Starts();
			Call("Update");
			Resume(c => c.frame < Time.frameCount && (c.waitFor == null
				|| c.waitFor is WaitForSeconds && Time.time >= c.resumeAt
				|| c.waitFor is Coroutine n && n.done
				|| c.waitFor is AsyncOperation op && op.isDone
				|| !(c.waitFor is YieldInstruction)));
			foreach (var i in invokes.ToList())
			{
				if (Time.time < i.time || !i.owner || !i.owner.gameObject.activeInHierarchy) continue;
				if (i.repeat >= 0) i.time += Mathf.Max(i.repeat, 0.0001f); else invokes.Remove(i);
				Messages.Send(i.owner, i.method);
			}
			Call("LateUpdate");
			GUI.drawn.Clear();
			// Sent once per frame; Unity sends OnGUI for each GUI event, at least for layout and
			// repaint.
			Call("OnGUI");
			Resume(c => c.waitFor is WaitForEndOfFrame);
			foreach (var d in pendingDestroys.ToList())
				if (d.Value <= Time.time) { pendingDestroys.Remove(d); DestroyNow(d.Key); }
			SceneManagement.SceneManager.Update();
		}
	}
}
