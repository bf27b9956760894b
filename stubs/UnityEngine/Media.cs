// Stand-in for the Unity engine (UnityEngine): silent media. Audio, animation, particles, cameras, colliders,
// textures and materials keep the state that the code sets and reads, and draw or sound nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds; the host may set it.</summary>
		public float length = 1f;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float time;
		bool m_playing;
		float m_startedAt;

		public bool isPlaying { get { return m_playing && (loop || clip == null || Time.time < m_startedAt + clip.length); } }
		public void Play() { m_playing = true; m_startedAt = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { m_playing = true; m_startedAt = Time.time + delay; }
		/// <summary>
		/// Plays nothing here and leaves isPlaying unchanged, whereas Unity plays the clip once
		/// over the source.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot) { }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
		public void UnPause() { m_playing = true; }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public WrapMode wrapMode;
		public float length { get { return clip == null ? 0 : clip.length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		/// <summary>Clips by name; the host may add them.</summary>
		public List<AnimationClip> clips = new List<AnimationClip>();
		string m_playing;
		float m_startedAt;

		AnimationClip Find(string name) { return clip != null && (name == null || clip.name == name) ? clip : clips.FirstOrDefault(c => c.name == name); }
		public AnimationState this[string name] { get { var c = Find(name); return new AnimationState { name = name, clip = c, wrapMode = wrapMode }; } }
		public bool isPlaying { get { return m_playing != null && IsPlaying(m_playing); } }
		public bool IsPlaying(string name)
		{
			if (m_playing != name) return false;
			var c = Find(name);
			return c == null || wrapMode == WrapMode.Loop || c.wrapMode == WrapMode.Loop || Time.time < m_startedAt + c.length;
		}
		public bool Play() { return Play(clip == null ? null : clip.name); }
		public bool Play(string name) { m_playing = name ?? ""; m_startedAt = Time.time; return true; }
		public void CrossFade(string name) { Play(name); }
		public void Stop() { m_playing = null; }
		public void Stop(string name) { if (m_playing == name) m_playing = null; }
		public void Rewind() { m_startedAt = Time.time; }
		public void Sample() { }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		public float time;
		public Color startColor = Color.white;
		bool m_playing;
		public bool isPlaying { get { return m_playing; } }
		public bool isStopped { get { return !m_playing; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { m_playing = true; if (withChildren) foreach (var p in Children()) p.m_playing = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { m_playing = false; if (withChildren) foreach (var p in Children()) p.m_playing = false; }
		public void Pause() { m_playing = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		IEnumerable<ParticleSystem> Children() { return gameObject.GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this); }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 1f;
		public float depth;
		public int cullingMask = -1;
		/// <summary>
		/// Falls back to any active camera when none is tagged MainCamera, where Unity returns
		/// null.
		/// </summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")) ?? FindObjectOfType<Camera>(); } }

		// An orthographic camera: the screen's height spans twice orthographicSize world units.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Always maps orthographically, even with orthographic false, while Unity projects in
			// perspective then.
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public class Texture : Object
	{
		public int width = 1;
		public int height = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Never null here, whereas Unity gives null for a shader name it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		/// <summary>
		/// Both name one instance, unlike Unity, where reading material makes a copy for this
		/// renderer.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public int sortingOrder;
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public int tangentMode;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; tangentMode = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0; }
	}

	[System.Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public int length { get { return keys.Length; } }
		public Keyframe this[int index] { get { return keys[index]; } }
		public int AddKey(float time, float value)
		{
			var list = keys.ToList();
			list.Add(new Keyframe(time, value));
			keys = list.OrderBy(k => k.time).ToArray();
			return System.Array.FindIndex(keys, k => k.time == time);
		}
		// Hermite interpolation between the keys, as Unity evaluates a curve.
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			if (t >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
			int i = 0;
			while (keys[i + 1].time < t) i++;
			Keyframe a = keys[i], b = keys[i + 1];
			float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
