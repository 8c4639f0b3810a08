// Stand-in for the Unity engine's built-in components (UnityEngine.Collider, CapsuleCollider, CharacterController,
// Rigidbody, Collision, AudioSource, AudioClip, Microphone, Animation, AnimationClip, Renderer, RectTransform, Texture).
// The light physics that moves bodies and finds overlaps is in Host.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A box of size around its object's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal Vector3 size = new Vector3(1, 1, 1);
	}

	public class CapsuleCollider : Collider { }

	public class CharacterController : Collider { }

	public enum ForceMode { Impulse }

	/// <summary>Mass 1: an impulse adds to the velocity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		internal Collision(Collider other) { collider = other; }
	}

	public class Texture : Object { }

	/// <summary>Blank placeholder art: a clip has a name and a length, and its samples are silence.</summary>
	public class AudioClip : Object
	{
		internal Func<float> sample = () => 0;
	}

	/// <summary>One stand-in device; its clip's samples are the level the player shouts.</summary>
	public static class Microphone
	{
		internal static float level;
		static bool recording;
		public static string[] devices { get { return new[] { "Microphone" }; } }
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			recording = true;
			return new AudioClip { name = deviceName, sample = () => level };
		}
		public static int GetPosition(string deviceName) { return recording ? 1 : 0; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		internal bool isPlaying;
		internal List<string> played = new List<string>();
		public void Play() { isPlaying = true; played.Add(clip == null ? "" : clip.name); }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { played.Add(clip == null ? "" : clip.name); }

		/// <summary>Copies the samples of its clip while it plays.</summary>
		public void GetOutputData(float[] samples, int channel)
		{
			for (int i = 0; i < samples.Length; i++) samples[i] = isPlaying && clip != null ? clip.sample() : 0;
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; internal set; }
	}

	/// <summary>Clips by name; Play keeps the clip playing.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		internal string playing;
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string name) { AnimationClip c; return clips.TryGetValue(name, out c) ? c : null; }
		public bool Play(string animation) { playing = animation; return clips.ContainsKey(animation); }
	}

	public class Renderer : Component
	{
		internal Vector3 size = new Vector3(1, 1, 1);
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}
}
