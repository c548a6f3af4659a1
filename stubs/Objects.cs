// Stand-in for the Unity engine: objects, game objects, components and transforms (not the real engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		/// <summary>
		/// No == operator is defined, so a destroyed object compared with null is still not null;
		/// only this bool test sees the destruction, unlike Unity, where == null is also true for a
		/// destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

		public override string ToString() { return name; }

		/// <summary>Clones a game object's hierarchy; references inside it point at the clone.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject clone = source.f_CloneTree(null, map);
			foreach (var pair in map)
			{
				if (pair.Value is Component) ((Component)pair.Value).f_CopyFields((Component)pair.Key, map);
			}
			// The rotation argument is ignored here, unlike Unity, which gives the clone that
			// rotation.
			clone.transform.position = position;
			Engine.f_AwakeTree(clone);
			return original is GameObject ? clone : (Object)map[original];
		}

		/// <summary>Destroys at the end of the frame.</summary>
		public static void Destroy(Object o) { Engine.ms_toDestroy.Add(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			// Any object, child or not, marks its root to be kept, unlike Unity, where this works
			// only for root objects or components on them.
			go.transform.root.gameObject.m_keep = true;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_keep;
		/// <summary>Host: a prefab stays out of the frame loop; Instantiate clones it into the scene.</summary>
		public bool isPrefab;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		/// <summary>A RectTransform among the components takes the place of the Transform.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)AddComponent(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
			Engine.f_Register(this);
			foreach (Type type in components) if (type != typeof(RectTransform)) AddComponent(type);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (!t.gameObject.m_activeSelf || t.gameObject.m_destroyed) return false;
				}
				return true;
			}
		}

		internal bool f_InScene
		{
			get { return !transform.root.gameObject.isPrefab && !m_destroyed; }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			if (!value)
			{
				foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(true)) b.StopAllCoroutines();
			}
			else
			{
				Engine.f_AwakeTree(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			m_components.Add(c);
			Engine.f_AwakeIfLive(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_components) if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			if (!includeInactive && !activeInHierarchy) return list.ToArray();
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform.m_children) list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			return list.ToArray();
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		/// <summary>Calls the named method on every script of this object that has it.</summary>
		public void SendMessage(string methodName, params object[] args)
		{
			// A component without such a method is skipped with no error, unlike Unity, whose
			// default RequireReceiver option logs an error when nothing receives the message.
			foreach (Component c in m_components.ToArray())
			{
				MethodInfo m = Engine.f_FindMethod(c.GetType(), methodName, args.Length);
				if (m != null) m.Invoke(c, args);
			}
		}

		/// <summary>The first active object of that name in the scene.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.f_Objects())
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		internal GameObject f_CloneTree(Transform parent, Dictionary<object, object> map)
		{
			var clone = new GameObject(name, transform.GetType());
			clone.tag = tag;
			clone.m_activeSelf = m_activeSelf;
			map[this] = clone;
			foreach (Component c in m_components)
			{
				Component cc = c is Transform ? clone.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = clone;
				if (!(c is Transform)) clone.m_components.Add(cc);
				map[c] = cc;
			}
			Transform t = clone.transform;
			t.m_parent = parent;
			if (parent != null) parent.m_children.Add(t);
			foreach (Transform child in transform.m_children) child.gameObject.f_CloneTree(t, map);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
		public void SendMessage(string methodName, params object[] args) { gameObject.SendMessage(methodName, args); }

		/// <summary>Copies the fields of the original, pointing references into the cloned hierarchy.</summary>
		internal virtual void f_CopyFields(Component original, Dictionary<object, object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
			{
				// Every field, private and unserialized ones included, is copied, and arrays are
				// shared with the original, unlike Unity, whose Instantiate copies only serialized
				// fields and gives the clone its own arrays.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name.StartsWith("<gameObject>") || t == typeof(MonoBehaviour)) continue;
					f.SetValue(this, f_MapValue(f.GetValue(original), map));
				}
			}
		}

		static object f_MapValue(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value != null && !(value is string) && map.TryGetValue(value, out mapped)) return mapped;
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(f_MapValue(item, map));
				return copy;
			}
			return value;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 world = position;
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
				position = world;
			}
		}

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		/// <summary>World position: follows the parent's position and scale.</summary>
		public Vector3 position
		{
			get
			{
				if (m_parent == null) return localPosition;
				Vector3 s = m_parent.lossyScale;
				// eulerAngles plays no part here, unlike Unity, where the parent's rotation also
				// turns the child's offset.
				return m_parent.position + new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z);
			}
			set
			{
				if (m_parent == null) { localPosition = value; return; }
				Vector3 s = m_parent.lossyScale, d = value - m_parent.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public Vector3 lossyScale
		{
			get
			{
				if (m_parent == null) return localScale;
				Vector3 p = m_parent.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		/// <summary>
		/// The space argument is ignored and the angles are simply added, unlike Unity, which turns
		/// about local or world axes as the space says.
		/// </summary>
		public void Rotate(Vector3 euler, Space space) { eulerAngles = eulerAngles + euler; }

		internal override void f_CopyFields(Component original, Dictionary<object, object> map)
		{
			var t = (Transform)original;
			localPosition = t.localPosition;
			localScale = t.localScale;
			eulerAngles = t.eulerAngles;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 offsetMin;
		public Vector2 offsetMax;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;

		public static new void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.f_StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			MethodInfo m = Engine.f_FindMethod(GetType(), methodName, args.Length);
			return Engine.f_StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName) { Engine.f_StopCoroutines(this, methodName); }

		public void StopAllCoroutines() { Engine.f_StopCoroutines(this, null); }

		/// <summary>Calls the named method after a delay in game time.</summary>
		public void Invoke(string methodName, float time) { Engine.f_Invoke(this, methodName, time); }
	}

	public class Coroutine
	{
		internal MonoBehaviour m_owner;
		internal string m_name;
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;
		internal int m_frame;
		internal float m_until;
		internal bool m_done;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }
}
