// The host's part: starts the program as the engine would, runs frames and turns typed commands into
// input: wait S, tap NAME, drag NAME TARGET, key Escape, send NAME METHOD [ARG...], look, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>A fresh start: registers the scenes and loads scene 0.</summary>
	public static void f_Start()
	{
		Engine.f_Reset();
		Scenes.f_Register();
		Engine.f_LoadSceneNow(Engine.f_SceneNames().First());
	}

	public static void f_Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / 0.02f) && !Engine.m_quit; i++) Engine.f_Frame();
	}

	/// <summary>The first active object of that name whose collider is on, else the first active one.</summary>
	public static GameObject f_Find(string name, GameObject except = null)
	{
		var named = Engine.f_Objects().Where(o => o.name == name && o.activeInHierarchy && o != except).ToList();
		return named.FirstOrDefault(o => o.GetComponents<Collider>().Any(c => c.enabled)) ?? named.FirstOrDefault();
	}

	static Vector3 f_Screen(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

	public static bool f_Tap(string name)
	{
		GameObject go = f_Find(name);
		if (go == null || !Camera.main) return false;
		Vector3 at = f_Screen(go);
		Input.f_SetMouse(at, true, true, false);
		Engine.f_Frame();
		Input.f_SetMouse(at, false, false, true);
		Engine.f_Frame();
		return true;
	}

	/// <summary>Presses on NAME, moves over half a second to TARGET, releases.</summary>
	public static bool f_Drag(string name, string target)
	{
		GameObject go = f_Find(name), to = f_Find(target, go);
		if (go == null || to == null || !Camera.main) return false;
		Vector3 from = f_Screen(go), end = f_Screen(to);
		Input.f_SetMouse(from, true, true, false);
		Engine.f_Frame();
		for (int i = 1; i <= 25; i++)
		{
			Input.f_SetMouse(Vector3.Lerp(from, end, i / 10f), false, true, false);
			Engine.f_Frame();
		}
		Input.f_SetMouse(end, false, false, true);
		Engine.f_Frame();
		return true;
	}

	public static void f_Key(string key)
	{
		Input.f_PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key));
		Engine.f_Frame();
	}

	/// <summary>What a scene's UI button does: calls that public method on the object's scripts.</summary>
	public static bool f_Send(string name, string method, params string[] args)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) return false;
		bool sent = false;
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
			if (m == null || m.GetParameters().Length != args.Length) continue;
			object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			try { m.Invoke(script, values); }
			catch (TargetInvocationException e) { Engine.f_Error(e.InnerException); }
			sent = true;
		}
		return sent;
	}

	/// <summary>The active objects in view that draw something: name, tag, position, sprite or text.</summary>
	public static List<string> f_Look()
	{
		var lines = new List<string>();
		Camera camera = Camera.main;
		foreach (GameObject go in Engine.f_Objects())
		{
			if (!go.activeInHierarchy || !camera || !camera.f_InView(go.transform)) continue;
			SpriteRenderer r = go.GetComponent<SpriteRenderer>();
			TextMesh t = go.GetComponent<TextMesh>();
			string shows = r != null && r.enabled && r.sprite != null && r.color.a > 0 ? "sprite " + r.sprite.name
				: t != null && t.text.Length > 0 ? "text \"" + t.text + "\"" : null;
			if (shows != null) lines.Add(go.name + " [" + go.tag + "] at " + go.transform.position + ": " + shows);
		}
		return lines;
	}

	/// <summary>Reads commands, one a line, until quit or the end of the input.</summary>
	public static void f_Run(TextReader input)
	{
		string line;
		while (!Engine.m_quit && (line = input.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			bool done = true;
			switch (words[0])
			{
				case "quit": return;
				case "wait": f_Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "tap": done = f_Tap(words[1]); break;
				case "drag": done = f_Drag(words[1], words[2]); break;
				case "key": f_Key(words[1]); break;
				case "send": done = f_Send(words[1], words[2], words.Skip(3).ToArray()); break;
				case "look": f_Look().ForEach(Console.WriteLine); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
			if (!done) Console.WriteLine("not found: " + line);
		}
	}
}
