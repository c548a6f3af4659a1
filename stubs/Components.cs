// Stand-in for the Unity engine: the camera, colliders, renderers, text, animator and audio (not the real engine).
// What the engine would show or play is printed, one line an event.
using System;
using System.IO;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled camera tagged MainCamera in the scene.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.f_Objects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy && go.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
			                   c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
			                   ((p.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }

		/// <summary>Whether an object of one unit times its scale overlaps the view.</summary>
		public bool f_InView(Transform t)
		{
			Vector3 p = t.position - transform.position, s = t.lossyScale;
			float hw = orthographicSize * aspect + Math.Abs(s.x) / 2f, hh = orthographicSize + Math.Abs(s.y) / 2f;
			return Math.Abs(p.x) <= hw && Math.Abs(p.y) <= hh;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;

		/// <summary>Distance along a ray pointing at +z to where it enters, or -1 for a miss.</summary>
		internal virtual float f_Hit(Ray ray) { return -1; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override float f_Hit(Ray ray)
		{
			Vector3 s = transform.lossyScale, c = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			float hx = Math.Abs(size.x * s.x) / 2f, hy = Math.Abs(size.y * s.y) / 2f, hz = Math.Abs(size.z * s.z) / 2f;
			if (Math.Abs(ray.origin.x - c.x) > hx || Math.Abs(ray.origin.y - c.y) > hy) return -1;
			return c.z - hz - ray.origin.z;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float f_Hit(Ray ray)
		{
			Vector3 s = transform.lossyScale, c = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			float dx = ray.origin.x - c.x, dy = ray.origin.y - c.y, d2 = dx * dx + dy * dy;
			if (d2 > r * r) return -1;
			return c.z - (float)Math.Sqrt(r * r - d2) - ray.origin.z;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object that the ray meets within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject go in Engine.f_Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					float d = c.enabled ? c.f_Hit(ray) : -1;
					if (d >= 0 && d <= maxDistance && d < hit.distance) hit = new RaycastHit { collider = c, distance = d };
				}
			}
			return hit.collider != null;
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal bool m_visible;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ConstantForce : Behaviour { }

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { Engine.f_Print("animator: " + this.name + ": " + name); }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}

		/// <summary>Reads the length of a PCM WAV file from its header.</summary>
		internal static AudioClip f_FromWav(string path)
		{
			byte[] b = File.ReadAllBytes(path);
			int channels = BitConverter.ToInt16(b, 22), rate = BitConverter.ToInt32(b, 24), bits = BitConverter.ToInt16(b, 34);
			int samples = BitConverter.ToInt32(b, 40) / (channels * bits / 8);
			return Create(Path.GetFileNameWithoutExtension(path), samples, channels, rate, false);
		}
	}

	/// <summary>Prints what it plays; it is playing for the clip's length in real time, or until stopped.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float m_end = -1;

		public bool isPlaying { get { return clip != null && (loop ? m_end >= 0 : Time.ms_realTime < m_end); } }

		public void Play()
		{
			if (!enabled || clip == null) return;
			m_end = Time.ms_realTime + clip.length;
			Engine.f_Print("audio: " + name + ": " + clip.name);
		}

		public void Stop() { m_end = -1; }
	}
}
