// Stand-in for Unity's assets and media/physics components: they hold state and produce no output.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Material : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material;
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }

	// The UI camera: screen and world coordinates are the same here.
	public class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}
	// A curve through its keys, linear between them.
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return t;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip = new AnimationClip();
		public string playing;
		public bool isPlaying { get { return playing != null; } }
		public bool Play() { return Play("default"); }
		public bool Play(string name) { playing = name; return true; }
		public void Stop() { playing = null; }
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string state;
		public float speed = 1;
		public void Play(string name) { state = name; }
		public void Rebind() { state = null; parameters.Clear(); }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool v) { parameters[name] = v; }
		public void SetInteger(string name, int v) { parameters[name] = v; }
		public void SetFloat(string name, float v) { parameters[name] = v; }
	}
}
