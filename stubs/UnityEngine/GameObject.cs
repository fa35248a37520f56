// Stand-in for UnityEngine.GameObject: components, activation, messages, Find, and the placeholders that stand in for prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool activeSelfValue = true;
		// A placeholder stands in for a prefab or a scene object: asked for a component it lacks, it adds it.
		public bool placeholder;
		internal int fillDepth;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.Objects.Add(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			Activated(was);
		}

		// Runs Awake/OnEnable or OnDisable over the tree when its active state in the hierarchy changed.
		internal void Activated(bool was)
		{
			bool now = activeInHierarchy;
			if (was == now) return;
			foreach (GameObject go in Tree())
			{
				if (go.destroyed || !go.activeSelf) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed) continue;
					if (now) { if (!b.awoken) b.Wake(); else if (b.enabled) b.Call("OnEnable"); }
					else if (b.awoken && b.enabled) b.Call("OnDisable");
				}
			}
		}

		internal List<GameObject> Tree()
		{
			List<GameObject> list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform c in list[i].transform.children)
					if (c.gameObject.activeSelf || list[i] == this) list.Add(c.gameObject);
			return list;
		}

		public Component AddComponent(Type t)
		{
			if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return null;
			if (t == typeof(Transform)) return transform;
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			Action<GameObject> prefab;
			if (placeholder) { Fill(c); if (Engine.Prefabs.TryGetValue(t.Name, out prefab)) prefab(this); }
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy) b.Wake();
			return c;
		}
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t)
		{
			if (t == null) return null;
			foreach (Component c in components)
				if (t.IsInstanceOfType(c)) return c;
			return placeholder ? AddComponent(t) : null;
		}
		public Component GetComponent(string className) { return GetComponent(Engine.FindType(className)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }

		public Component[] GetComponentsInChildren(Type t, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in All(includeInactive))
				list.AddRange(go.components.FindAll(c => t.IsInstanceOfType(c)));
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}

		List<GameObject> All(bool includeInactive)
		{
			List<GameObject> list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform c in list[i].transform.children)
					if (includeInactive || c.gameObject.activeSelf) list.Add(c.gameObject);
			return list;
		}

		// Calls the named method (any access, one parameter or none) on every component; inactive objects get nothing.
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (destroyed || !activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Receiver(c.GetType(), method, value);
				if (m == null) continue;
				received = true;
				object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
				Engine.Safe(() => m.Invoke(c, args));
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		static MethodInfo Receiver(Type type, string method, object value)
		{
			MethodInfo none = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
					if (ps.Length == 0 && none == null) none = m;
				}
			return none;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				GameObject root = Engine.Objects.Find(g => !g.destroyed && g.name == parts[0] && g.activeInHierarchy && (g.transform.parent == null || !name.StartsWith("/")));
				Transform t = root == null ? null : root.transform.Find(parts[1]);
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return Engine.Objects.Find(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}

		internal void Kill()
		{
			if (destroyed) return;
			foreach (Transform c in transform.children.ToArray()) c.gameObject.Kill();
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) c.Kill();
			if (transform.parent != null) transform.parent.children.Remove(transform);
			transform.parentValue = null;
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			Engine.Objects.Remove(this);
		}

		// Fills a component added to a placeholder the way a prefab would have wired it: each public field of a
		// Component, GameObject or Transform type becomes a child placeholder named after the field.
		static readonly Type[] fillable = { typeof(Component), typeof(GameObject) };
		void Fill(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type ft = f.FieldType;
				if (f.IsInitOnly || f.GetValue(c) != null || InScene(ft)) continue;
				if (ft.IsArray && IsFillable(ft.GetElementType()))
				{
					Array a = Array.CreateInstance(ft.GetElementType(), fillDepth < 4 ? 10 : 0);
					for (int i = 0; i < a.Length; i++) a.SetValue(Child(f.Name + "[" + i + "]", ft.GetElementType()), i);
					f.SetValue(c, a);
				}
				else if (ft.IsArray && ft.GetElementType().IsSerializable && ft.GetElementType().IsClass && ft.GetElementType() != typeof(string))
				{
					// a serializable record of references (ViewBase.Map): 10 of them, their references filled
					Array a = Array.CreateInstance(ft.GetElementType(), fillDepth < 4 ? 10 : 0);
					for (int i = 0; i < a.Length; i++)
					{
						object o = Activator.CreateInstance(ft.GetElementType());
						foreach (FieldInfo g in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
							if (IsFillable(g.FieldType)) g.SetValue(o, Child(f.Name + "[" + i + "]." + g.Name, g.FieldType));
							else if (g.FieldType == typeof(string)) g.SetValue(o, f.Name + i);
						a.SetValue(o, i);
					}
					f.SetValue(c, a);
				}
				else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (IsFillable(ft)) { if (fillDepth < 4) f.SetValue(c, Child(f.Name, ft)); }
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft == typeof(string)) f.SetValue(c, "");
			}
		}
		// a prefab cannot reference the scene: a script type that an object of the scene (not a placeholder) holds stays null
		static bool InScene(Type t)
		{
			return typeof(MonoBehaviour).IsAssignableFrom(t) && Engine.Objects.Exists(o => !o.placeholder && !o.destroyed && o.components.Exists(c => c.GetType() == t));
		}
		static bool IsFillable(Type t) { return Array.Exists(fillable, b => b.IsAssignableFrom(t)) && !t.IsAbstract; }

		object Child(string name, Type t)
		{
			GameObject go = new GameObject(name) { placeholder = true, fillDepth = fillDepth + 1 };
			go.transform.SetParent(transform, false);
			Action<GameObject> prefab;
			if (Engine.Prefabs.TryGetValue(name, out prefab)) prefab(go);
			if (t == typeof(GameObject)) return go;
			return go.GetComponent(t);
		}

		// Instantiate: copies the tree with fresh components of the same types; value and string fields are copied and
		// references into the copied tree point at the copies.
		internal GameObject Clone()
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(map, null);
			copy.name = name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in new List<KeyValuePair<Object, Object>>(map))
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			foreach (GameObject go in copy.Tree())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && go.activeInHierarchy) ((MonoBehaviour)c).Wake();
			return copy;
		}

		GameObject CloneTree(Dictionary<Object, Object> map, Transform parent)
		{
			GameObject go = new GameObject(name) { placeholder = placeholder, fillDepth = fillDepth, tag = tag, layer = layer };
			go.activeSelfValue = activeSelfValue;
			map[this] = go;
			map[transform] = go.transform;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			go.transform.localRotation = transform.localRotation;
			if (parent != null) { go.transform.parentValue = parent; parent.children.Add(go.transform); }
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in transform.children.ToArray()) t.gameObject.CloneTree(map, go.transform);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					object v = f.GetValue(from);
					Type ft = f.FieldType;
					// Fields of other reference types, such as lists or plain records, keep the
					// new component's own initial value here; Unity's Instantiate copies
					// serialized lists and records.
					if (ft.IsValueType || ft == typeof(string)) f.SetValue(to, v);
					else if (v is Object) f.SetValue(to, Remap((Object)v, map));
					else if (v is Array && IsFillable(ft.GetElementType()))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) a.SetValue(Remap((Object)a.GetValue(i), map), i);
						f.SetValue(to, a);
					}
					else if (v is Array) f.SetValue(to, ((Array)v).Clone());
				}
		}

		static Object Remap(Object o, Dictionary<Object, Object> map)
		{
			Object r;
			return (object)o != null && map.TryGetValue(o, out r) ? r : o;
		}
	}
}
