// Stand-in for UnityEngine.Object, Component, Behaviour and MonoBehaviour: life cycle, messages, coroutines, timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Uses the short type name, as in Player (GameObject); Unity gives the full name, Player
		/// (UnityEngine.GameObject).
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float t)
		{
			if ((object)o == null || o.destroyed) return;
			if (t <= 0) Engine.DestroyQueue.Add(o);
			else Engine.Invocations.Add(new Invocation { act = () => Destroy(o), due = Time.time + t });
		}

		public static void DestroyObject(Object o) { Destroy(o); }

		public static void DestroyImmediate(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			if (o is GameObject) ((GameObject)o).Kill();
			else if (o is Component) ((Component)o).Kill();
			else o.destroyed = true;
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject) return ((GameObject)original).Clone();
			if (original is Component)
			{
				Component c = (Component)original;
				int i = c.gameObject.components.IndexOf(c);
				return c.gameObject.Clone().components[i];
			}
			// Other objects get a shallow copy under the same name; Unity's Instantiate appends
			// (Clone) to the name.
			return original == null ? null : (Object)original.MemberwiseClone();
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.Objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Component GetComponent(string t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string m, object v, SendMessageOptions o) { gameObject.SendMessage(m, v, o); }

		internal virtual void Kill()
		{
			if (destroyed) return;
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && gameObject != null && gameObject.activeInHierarchy && b.awoken) b.Call(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

		// Life-cycle call: a method of that name with no parameter, of any access.
		internal void Call(string method)
		{
			string key = GetType().FullName + ":" + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null) return;
			if (m.ReturnType == typeof(IEnumerator))
				Engine.Safe(() => StartCoroutine((IEnumerator)m.Invoke(this, null)));
			else
				Engine.Safe(() => m.Invoke(this, null));
		}

		internal void Wake()
		{
			if (awoken || destroyed) return;
			awoken = true;
			Call("Awake");
			if (enabled && !destroyed) Call("OnEnable");
		}

		internal override void Kill()
		{
			if (destroyed) return;
			if (awoken)
			{
				if (enabled && gameObject.activeInHierarchy) Call("OnDisable");
				Call("OnDestroy");
			}
			base.Kill();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { owner = this };
			r.stack.Push(routine);
			Coroutine c = new Coroutine { routine = r };
			r.Step();
			if (!r.done) Engine.Routines.Add(r);
			return c;
		}
		public Coroutine StartCoroutine(string method)
		{
			// A name with no such method throws a NullReferenceException here; Unity logs an error
			// that the coroutine couldn't be started.
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public void StopAllCoroutines() { foreach (Routine r in Engine.Routines) if (r.owner == this) r.done = true; }

		public void Invoke(string method, float time) { Engine.Invocations.Add(new Invocation { owner = this, method = method, due = Time.time + time }); }
		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			Engine.Invocations.Add(new Invocation { owner = this, method = method, due = Time.time + time, repeat = Math.Max(repeatRate, 0.0001f) });
		}
		public void CancelInvoke() { Engine.Invocations.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string method) { Engine.Invocations.RemoveAll(i => i.owner == this && i.method == method); }
		public bool IsInvoking(string method) { return Engine.Invocations.Exists(i => i.owner == this && i.method == method); }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal Routine routine;
	}
}
