// Stand-in for the Unity engine: time, screen, input, resources, player prefs, application, scenes,
// the debug log and WWW (not the real engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		internal static float ms_realTime;
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		/// <summary>Each frame is 0.02 s of real time.</summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		static Screen() { SetResolution(1280, 720, true); }
		/// <summary>
		/// The fullscreen flag is ignored and the size changes at once.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Input
	{
		static bool ms_down, ms_held, ms_up;
		static readonly HashSet<KeyCode> ms_keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		/// <summary>
		/// Only button 0 is tracked, so any other button always reads false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && ms_down; }
		public static bool GetMouseButton(int button) { return button == 0 && ms_held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && ms_up; }
		public static bool GetKeyDown(KeyCode key) { return ms_keys.Contains(key); }

		/// <summary>Host: the mouse for the next frame; a press or release lasts one frame.</summary>
		public static void f_SetMouse(Vector3 position, bool down, bool held, bool up)
		{
			mousePosition = position;
			ms_down = down; ms_held = held; ms_up = up;
		}

		/// <summary>Host: a key pressed for the next frame.</summary>
		public static void f_PressKey(KeyCode key) { ms_keys.Add(key); }

		internal static void f_EndFrame() { ms_down = ms_up = false; ms_keys.Clear(); }

		internal static void f_Clear() { f_EndFrame(); ms_held = false; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.f_Print(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Warnings and errors go out as plain log lines, with no level to tell them apart.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
	}

	/// <summary>Reads the files of src/Resources, copied beside the binaries.</summary>
	public static class Resources
	{
		static string f_Path(string path) { return Path.Combine(AppContext.BaseDirectory, "Resources", path); }

		/// <summary>Fresh objects at each call, sorted by file name; an empty array for a missing folder.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = f_Path(path);
			if (!Directory.Exists(dir)) return new T[0];
			var list = new List<T>();
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal))
			{
				Object o = f_Load(file);
				if (o is T) list.Add((T)o);
			}
			return list.ToArray();
		}

		/// <summary>Null for a missing file.</summary>
		public static Object Load(string path, Type type)
		{
			string dir = Path.GetDirectoryName(f_Path(path)), stem = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir))
			{
				Object o = Path.GetFileNameWithoutExtension(file) == stem ? f_Load(file) : null;
				if (o != null && type.IsInstanceOfType(o)) return o;
			}
			return null;
		}

		static Object f_Load(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".png": return new Sprite(name);
				case ".wav": return AudioClip.f_FromWav(file);
				case ".txt": return new TextAsset { name = name, text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	/// <summary>Kept in a file prefs.txt in f_Folder, from LETTERS_PREFS_DIR or else the user's data folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ms_values;
		static string ms_folder = Environment.GetEnvironmentVariable("LETTERS_PREFS_DIR")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "kids-letters");

		public static string f_Folder
		{
			get { return ms_folder; }
			set { ms_folder = value; ms_values = null; }
		}

		static string f_File { get { return Path.Combine(ms_folder, "prefs.txt"); } }

		static Dictionary<string, int> f_Values()
		{
			if (ms_values != null) return ms_values;
			ms_values = new Dictionary<string, int>();
			if (File.Exists(f_File))
			{
				foreach (string line in File.ReadAllLines(f_File))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0) ms_values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
			}
			return ms_values;
		}

		public static bool HasKey(string key) { return f_Values().ContainsKey(key); }

		public static int GetInt(string key)
		{
			int value;
			return f_Values().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			f_Values()[key] = value;
			Directory.CreateDirectory(ms_folder);
			// The whole file is rewritten on each SetInt, unlike Unity, which writes prefs on Save
			// or on quit; only integers are kept here.
			File.WriteAllLines(f_File, ms_values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		/// <summary>
		/// Fixed starting values, unlike Unity, where they report the real device and its language.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		public static void LoadLevel(int index) { Engine.f_LoadScene(index); }
		public static void LoadLevel(string name) { Engine.f_LoadScene(name); }
		public static void OpenURL(string url) { Engine.f_Print("url: " + url); }

		public static void Quit()
		{
			Engine.f_Print("quit");
			Engine.m_quit = true;
		}
	}

	/// <summary>
	/// A real HTTP GET, done when the request ends. With LETTERS_WWW_REDIRECT set (say
	/// http://127.0.0.1:8080), every request goes there instead, with the original host as the first
	/// path segment.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient ms_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		byte[] m_bytes = new byte[0];
		public string error { get; private set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
		/// <summary>
		/// The constructor blocks until the response arrives, so this is always true, unlike Unity,
		/// where isDone stays false while the download runs.
		/// </summary>
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			try
			{
				var uri = new Uri(url);
				string redirect = Environment.GetEnvironmentVariable("LETTERS_WWW_REDIRECT");
				if (!string.IsNullOrEmpty(redirect)) uri = new Uri(redirect.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery);
				HttpResponseMessage response = ms_client.GetAsync(uri).GetAwaiter().GetResult();
				m_bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		/// <summary>The size read from a PNG's header; 8 x 8 for anything else.</summary>
		public Texture2D texture
		{
			get
			{
				bool png = m_bytes.Length >= 24 && m_bytes[1] == 'P' && m_bytes[2] == 'N' && m_bytes[3] == 'G';
				return png ? new Texture2D(f_BigEndian(16), f_BigEndian(20)) : new Texture2D(8, 8);
			}
		}

		int f_BigEndian(int at) { return m_bytes[at] << 24 | m_bytes[at + 1] << 16 | m_bytes[at + 2] << 8 | m_bytes[at + 3]; }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.f_LoadScene(name); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.m_activeScene }; }
	}
}

namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
	}

	public class HorizontalLayoutGroup : MonoBehaviour
	{
		public RectOffset padding = new RectOffset();
	}

	public class VerticalLayoutGroup : MonoBehaviour
	{
		public RectOffset padding = new RectOffset();
	}
}
