// Stand-in for Unity's rendering, audio and animation components (UnityEngine.Renderer,
// SpriteRenderer, LineRenderer, Material, Shader, Texture2D, AudioClip, AudioSource, Animator,
// ParticleSystem, Camera, Canvas): they hold and record what they are told and draw or play
// nothing. The records (AudioSource.isPlaying/oneShots, Animator.parameters/triggers) are for
// the host and tests to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color { get; set; } = Color.white;

		public Material(Shader shader) { }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public sealed class Texture2D : Object
	{
	}

	public sealed class AudioClip : Object
	{
	}

	// In Unity a Renderer is a Component with its own enabled flag, not a Behaviour.
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public int sortingOrder { get; set; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color { get; set; } = Color.white;
	}

	public sealed class LineRenderer : Renderer
	{
		public float widthMultiplier { get; set; } = 1f;

		public void SetColors(Color start, Color end) { }

		public void SetWidth(float start, float end) { }

		public void SetVertexCount(int count) { }

		public void SetPosition(int index, Vector3 position) { }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;

		// Records: isPlaying follows Play/Stop; oneShots lists every clip played with PlayOneShot.
		public bool isPlaying { get; private set; }
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }

		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
	}

	public sealed class Animator : Behaviour
	{
		// Records, in call order: every SetBool and SetInteger as (name, value), and every SetTrigger.
		public readonly List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
		public readonly List<string> triggers = new List<string>();

		public void SetBool(string name, bool value) { parameters.Add(new KeyValuePair<string, object>(name, value)); }

		// The value last set, or false.
		public bool GetBool(string name)
		{
			for (int i = parameters.Count - 1; i >= 0; i--)
				if (parameters[i].Key == name && parameters[i].Value is bool value)
					return value;
			return false;
		}

		public void SetInteger(string name, int value) { parameters.Add(new KeyValuePair<string, object>(name, value)); }

		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public sealed class ParticleSystem : Component
	{
	}

	// Screen and world coordinates are the same here: the host's touch points are world points.
	public sealed class Camera : Behaviour
	{
		public float aspect { get; set; } = 16f / 9f;

		// The first live enabled camera; if there is none, the engine makes one.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.isActiveAndEnabled)
						return c;
				return new GameObject("Main Camera").AddComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public sealed class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
		public Camera worldCamera { get; set; }

		public static void ForceUpdateCanvases() { }
	}
}
