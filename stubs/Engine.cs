// Stand-in for the Unity engine: the frame loop, scenes, coroutines and Invoke (not the real engine).
// The host (player/) registers scenes, loads scene 0 and calls f_Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> ms_objects = new List<GameObject>();
		static readonly List<Coroutine> ms_coroutines = new List<Coroutine>();
		static readonly List<Tuple<MonoBehaviour, string, float>> ms_invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static readonly List<KeyValuePair<string, Action>> ms_scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<Object> ms_toDestroy = new List<Object>();
		static bool ms_building;
		static string ms_pendingScene;
		static float ms_fixedTime;

		/// <summary>Every line the engine printed, in order.</summary>
		public static readonly List<string> ml_log = new List<string>();
		/// <summary>Exceptions thrown by the scripts, which the engine logs and survives.</summary>
		public static readonly List<Exception> ml_errors = new List<Exception>();
		public static Action<string> f_Output = Console.WriteLine;
		public static int m_frame;
		public static string m_activeScene = "";
		public static bool m_quit;

		public static void f_Print(string line)
		{
			ml_log.Add(line);
			f_Output(line);
		}

		/// <summary>Forgets all objects, scenes, time and input, as a fresh start of the program.</summary>
		public static void f_Reset()
		{
			foreach (GameObject go in ms_objects.ToArray()) f_DestroyNow(go);
			ms_objects.Clear(); ms_coroutines.Clear(); ms_invokes.Clear(); ms_scenes.Clear(); ms_toDestroy.Clear();
			ml_log.Clear(); ml_errors.Clear();
			ms_pendingScene = null; m_activeScene = ""; m_frame = 0; m_quit = false; ms_fixedTime = 0;
			Time.time = 0; Time.timeScale = 1; Time.ms_realTime = 0;
			Input.f_Clear();
			Screen.SetResolution(1280, 720, true);
		}

		public static void f_AddScene(string name, Action build) { ms_scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static IEnumerable<string> f_SceneNames() { return ms_scenes.Select(s => s.Key); }

		/// <summary>Loads at the end of the frame.</summary>
		public static void f_LoadScene(string name) { ms_pendingScene = name; }

		public static void f_LoadScene(int index) { ms_pendingScene = ms_scenes[index].Key; }

		/// <summary>Loads a scene now: all but DontDestroyOnLoad objects go, the scene is built, then woken.</summary>
		public static void f_LoadSceneNow(string name)
		{
			ms_pendingScene = null;
			int index = ms_scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				f_Print("scene not in build: " + name);
				return;
			}
			foreach (GameObject go in ms_objects.ToArray())
			{
				if (!go.transform.root.gameObject.m_keep) f_DestroyNow(go);
			}
			m_activeScene = name;
			f_Print("scene: " + name);
			ms_building = true;
			try { ms_scenes[index].Value(); }
			finally { ms_building = false; }
			foreach (GameObject go in ms_objects.ToArray())
			{
				if (go.transform.parent == null) f_AwakeTree(go);
			}
		}

		/// <summary>The live objects of the scene (not prefabs), active or not, in creation order.</summary>
		public static IEnumerable<GameObject> f_Objects() { return ms_objects.Where(o => o.f_InScene).ToArray(); }

		internal static void f_Register(GameObject go) { ms_objects.Add(go); }

		internal static void f_AwakeIfLive(Component c)
		{
			if (!ms_building && c is MonoBehaviour && c.gameObject.f_InScene && c.gameObject.activeInHierarchy) f_Awake((MonoBehaviour)c);
		}

		internal static void f_AwakeTree(GameObject go)
		{
			if (ms_building || !go.f_InScene || !go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) f_Awake(b);
			foreach (Transform child in go.transform.m_children.ToArray()) f_AwakeTree(child.gameObject);
		}

		static void f_Awake(MonoBehaviour b)
		{
			if (b.m_awoken) return;
			b.m_awoken = true;
			f_Call(b, "Awake");
		}

		static bool f_Live(MonoBehaviour b) { return b && b.gameObject.f_InScene && b.gameObject.activeInHierarchy; }

		static MonoBehaviour[] f_Behaviours()
		{
			return f_Objects().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(f_Live).ToArray();
		}

		internal static MethodInfo f_FindMethod(Type type, string name, int argCount)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount) return m;
				}
			}
			return null;
		}

		static void f_Call(MonoBehaviour b, string name)
		{
			MethodInfo m = f_FindMethod(b.GetType(), name, 0);
			if (m == null) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { f_Error(e.InnerException); }
		}

		/// <summary>Logs a script's exception, which the engine survives.</summary>
		public static void f_Error(Exception e)
		{
			ml_errors.Add(e);
			f_Print("exception: " + e.GetType().Name + ": " + e.Message + " at " + (e.StackTrace ?? "").Split('\n')[0].Trim());
		}

		/// <summary>One frame: Start, FixedUpdate, OnMouseDown, Update, Invoke, coroutines, visibility, end of frame.</summary>
		public static void f_Frame()
		{
			m_frame++;
			Time.time += Time.deltaTime;
			// Real time advances a fixed 0.02 each frame, unlike Unity, where realtimeSinceStartup
			// follows the wall clock. AudioSource here measures playback against this value.
			Time.ms_realTime += 0.02f;

			foreach (MonoBehaviour b in f_Behaviours())
			{
				if (b.m_started || !b.enabled) continue;
				b.m_started = true;
				f_Call(b, "Start");
			}
			ms_fixedTime += Time.deltaTime;
			while (ms_fixedTime >= 0.02f - 1e-4f)
			{
				ms_fixedTime -= 0.02f;
				foreach (MonoBehaviour b in f_Behaviours()) if (b.enabled && b.m_started) f_Call(b, "FixedUpdate");
			}
			RaycastHit hit;
			if (Input.GetMouseButtonDown(0) && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue))
			{
				foreach (MonoBehaviour b in hit.collider.gameObject.GetComponents<MonoBehaviour>()) if (b.enabled) f_Call(b, "OnMouseDown");
			}
			foreach (MonoBehaviour b in f_Behaviours()) if (b.enabled && b.m_started) f_Call(b, "Update");

			foreach (var invoke in ms_invokes.ToArray())
			{
				if (Time.time < invoke.Item3 - 1e-4f) continue;
				ms_invokes.Remove(invoke);
				if (f_Live(invoke.Item1)) f_Call(invoke.Item1, invoke.Item2);
			}
			f_RunCoroutines(false);
			f_CheckVisibility();
			f_RunCoroutines(true);

			foreach (Object o in ms_toDestroy.ToArray())
			{
				GameObject go = o as GameObject;
				if (go != null) f_DestroyNow(go);
				else o.m_destroyed = true;
			}
			ms_toDestroy.Clear();
			Input.f_EndFrame();
			if (ms_pendingScene != null) f_LoadSceneNow(ms_pendingScene);
		}

		static void f_DestroyNow(GameObject go)
		{
			foreach (Transform child in go.transform.m_children.ToArray()) f_DestroyNow(child.gameObject);
			go.m_destroyed = true;
			foreach (Component c in go.m_components) c.m_destroyed = true;
			if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
			ms_objects.Remove(go);
		}

		static void f_CheckVisibility()
		{
			Camera camera = Camera.main;
			foreach (GameObject go in f_Objects())
			{
				Renderer r = go.GetComponent<Renderer>();
				if (r == null || !go.activeInHierarchy) continue;
				// Visibility is judged only against Camera.main, from position and scale. Unity
				// instead calls OnBecameInvisible when the renderer's bounds leave every camera.
				bool visible = r.enabled && camera && camera.f_InView(go.transform);
				if (r.m_visible && !visible)
				{
					foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) f_Call(b, "OnBecameInvisible");
				}
				r.m_visible = visible;
			}
		}

		internal static void f_Invoke(MonoBehaviour b, string name, float delay)
		{
			ms_invokes.Add(Tuple.Create(b, name, Time.time + delay));
		}

		internal static Coroutine f_StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				f_Print("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_owner = owner, m_name = name };
			co.m_stack.Push(routine);
			ms_coroutines.Add(co);
			f_Step(co);
			return co;
		}

		internal static void f_StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in ms_coroutines.ToArray())
			{
				if (co.m_owner == owner && (name == null || co.m_name == name)) { co.m_done = true; ms_coroutines.Remove(co); }
			}
		}

		static void f_RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in ms_coroutines.ToArray())
			{
				if (co.m_done) continue;
				// When an owner's object is inactive but still in the scene, its coroutines stay
				// paused and resume on reactivation; they are dropped only when the owner is
				// destroyed or leaves the scene. Unity instead stops a GameObject's coroutines
				// when it is deactivated.
				if (!f_Live(co.m_owner)) { if (!co.m_owner || !co.m_owner.gameObject.f_InScene) ms_coroutines.Remove(co); continue; }
				if ((co.m_wait is WaitForEndOfFrame) != endOfFrame) continue;
				bool ready;
				if (co.m_wait is WaitForSeconds) ready = Time.time >= co.m_until - 1e-4f;
				else if (co.m_wait is Coroutine) ready = ((Coroutine)co.m_wait).m_done;
				else if (co.m_wait is WWW) ready = ((WWW)co.m_wait).isDone;
				else ready = co.m_frame < m_frame || endOfFrame;
				if (ready) f_Step(co);
			}
		}

		static void f_Step(Coroutine co)
		{
			while (!co.m_done)
			{
				IEnumerator top = co.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { f_Error(e); more = false; co.m_stack.Clear(); }
				if (!more)
				{
					if (co.m_stack.Count > 0) co.m_stack.Pop();
					if (co.m_stack.Count == 0) { co.m_done = true; ms_coroutines.Remove(co); }
					continue;
				}
				object wait = top.Current;
				if (wait is IEnumerator) { co.m_stack.Push((IEnumerator)wait); continue; }
				co.m_wait = wait;
				co.m_frame = m_frame;
				if (wait is WaitForSeconds) co.m_until = Time.time + ((WaitForSeconds)wait).m_seconds;
				return;
			}
		}
	}
}
