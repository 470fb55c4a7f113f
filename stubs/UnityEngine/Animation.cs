// Stand-in for the Unity engine's animator, sound and render components: only the members the game's
// scripts, the example and the tests call. Clips stand in for the animator controller asset, which
// is engine data. A plain replacement, not the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public int intParameter;
	}

	public class AnimationClip : Object
	{
		public List<AnimationEvent> events = new List<AnimationEvent>();
		/// <summary>Each key sets the named child's localPosition at its time.</summary>
		public List<(float time, string child, Vector3 localPosition)> keys = new List<(float, string, Vector3)>();
		internal float length => events.Select(e => e.time).Concat(keys.Select(k => k.time)).DefaultIfEmpty(0f).Max();
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		/// <summary>Parameter values, triggers included, kept for the host to read.</summary>
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>The clip each trigger starts, set by the host.</summary>
		public readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float clipTime;

		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;

		/// <summary>A clip started by a trigger replaces one still playing.</summary>
		public void SetTrigger(string name)
		{
			parameters[name] = true;
			if (clips.TryGetValue(name, out AnimationClip clip))
			{
				playing = clip;
				clipTime = 0f;
			}
		}

		internal void Advance(float dt)
		{
			if (playing == null)
				return;
			AnimationClip clip = playing;
			float from = clipTime, to = clipTime + dt * speed;
			clipTime = to;
			foreach ((float time, string child, Vector3 localPosition) in clip.keys.Where(k => k.time >= from && k.time < to))
				transform.children.First(t => t.gameObject.name == child).localPosition = localPosition;
			foreach (AnimationEvent e in clip.events.Where(e => e.time >= from && e.time < to))
			{
				Engine.Fire(gameObject, e);
				if (playing != clip)
					return;
			}
			if (to > clip.length)
				playing = null;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Debug.Log(gameObject.name + " plays " + clip.name);
	}

	public class SpriteRenderer : Behaviour
	{
	}

	public class Sprite : Object
	{
	}

	public class TrailRenderer : Behaviour
	{
		public void Clear()
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}
}
