// Stand-in for the Unity engine's plain holders: animation, sound, light, rendering and art assets.
// Nothing is drawn or heard; each keeps what it is told so that it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
	}

	public class AnimationState { public float speed = 1; }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string clip]
		{
			get {
				AnimationState s;
				// An unknown clip gets a new state here; Unity's Animation returns null for a clip
				// it does not have.
				if (!states.TryGetValue(clip, out s)) states[clip] = s = new AnimationState();
				return s;
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop; in Unity it turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Projector : Behaviour { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class TrailRenderer : Renderer { }

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string property, Color color) { colors[property] = color; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}
}
