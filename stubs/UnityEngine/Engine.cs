// Stand-in for the Unity player loop: the clock, the frame loop, coroutines, Invoke and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Routine> Routines = new List<Routine>();
		internal static readonly List<Invocation> Invocations = new List<Invocation>();
		internal static readonly List<Object> DestroyQueue = new List<Object>();
		public static int FrameCount { get; private set; }
		// Values a prefab holds that no code sets, by the name of the placeholder made for it (the player fills this).
		public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();

		// Advances the clock and runs one frame.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			FrameCount++;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (b.Live && !b.started) { b.started = true; b.Call("Start"); }
			// FixedUpdate runs exactly once per frame, with the frame's deltaTime, unlike Unity,
			// which runs it zero or more times a frame on its fixed timestep.
			foreach (string step in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in live)
					if (b.Live) b.Call(step);
			RunRoutines(false);
			RunInvocations();
			foreach (MonoBehaviour b in live)
				if (b.Live) b.Call("LateUpdate");
			RunRoutines(true);
			FlushDestroyed();
		}

		// Clears every object, routine and timer (tests start from nothing).
		public static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
				go.Kill();
			Objects.Clear();
			Routines.Clear();
			Invocations.Clear();
			DestroyQueue.Clear();
			Time.time = 0; Time.deltaTime = 0; Time.realtimeSinceStartup = 0; Time.timeScale = 1;
			FrameCount = 0;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in Routines.ToArray())
			{
				if (r.done) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
				if ((r.wait is WaitForEndOfFrame) != endOfFrame || !r.Ready()) continue;
				r.Step();
			}
			Routines.RemoveAll(r => r.done);
		}

		static void RunInvocations()
		{
			foreach (Invocation i in Invocations.ToArray())
			{
				if ((object)i.owner != null && i.owner.destroyed) { Invocations.Remove(i); continue; }
				if (i.due > Time.time) continue;
				if (i.repeat > 0) i.due += i.repeat; else Invocations.Remove(i);
				if (i.act != null) Safe(i.act); else i.owner.Call(i.method);
			}
		}

		internal static void FlushDestroyed()
		{
			while (DestroyQueue.Count > 0)
			{
				Object[] batch = DestroyQueue.ToArray();
				DestroyQueue.Clear();
				foreach (Object o in batch)
				{
					if (o is GameObject) ((GameObject)o).Kill();
					else if (o is Component && !o.destroyed) ((Component)o).Kill();
				}
			}
		}

		internal static void Safe(Action a)
		{
			try { a(); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static Type FindType(string name)
		{
			name = name.Trim();
			return typeof(Engine).Assembly.GetType(name) ?? typeof(Engine).Assembly.GetType("UnityEngine." + name);
		}
	}

	// A running coroutine: an iterator and what it waits on.
	internal class Routine
	{
		public MonoBehaviour owner;
		public Stack<IEnumerator> stack = new Stack<IEnumerator>();
		public object wait;
		public float until;
		public bool done;
		public int frame;

		public bool Ready()
		{
			if (frame == Engine.FrameCount && !(wait is WaitForEndOfFrame)) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).routine.done;
			return true;
		}

		public void Step()
		{
			frame = Engine.FrameCount;
			try
			{
				while (stack.Count > 0)
				{
					IEnumerator it = stack.Peek();
					if (!it.MoveNext()) { stack.Pop(); wait = null; continue; }
					object y = it.Current;
					if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
					wait = y;
					if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
					return;
				}
			}
			catch (Exception e) { Debug.LogException(e); }
			done = true;
		}
	}

	internal class Invocation
	{
		public MonoBehaviour owner;
		public string method;
		public float due, repeat;
		public Action act;
	}
}
