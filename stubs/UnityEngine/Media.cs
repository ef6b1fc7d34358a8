// Stand-in for the Unity 4 engine's legacy Animation (states, clips, layers) and audio (AudioSource, AudioClip); time runs in the frame step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
		// The length comes from a .wav header: data bytes / (rate x channels x bytes per sample).
		internal static AudioClip FromWav(string name, byte[] b)
		{
			float length = 0;
			if (b.Length >= 44 && b[0] == 'R' && b[8] == 'W')
			{
				int channels = BitConverter.ToInt16(b, 22), rate = BitConverter.ToInt32(b, 24), bits = BitConverter.ToInt16(b, 34);
				int pos = 12;
				while (pos + 8 <= b.Length)
				{
					int size = BitConverter.ToInt32(b, pos + 4);
					if (b[pos] == 'd' && b[pos + 1] == 'a' && b[pos + 2] == 't' && b[pos + 3] == 'a') { length = (float)size / (rate * channels * (bits / 8)); break; }
					pos += 8 + size;
				}
			}
			return new AudioClip(name, length);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop, playOnAwake = true;
		bool playing, paused;
		public bool isPlaying { get { return playing && !paused; } }
		public void Play() { if (!paused) time = 0; playing = clip != null; paused = false; }
		public void Stop() { playing = false; paused = false; time = 0; }
		public void Pause() { if (playing) paused = true; }
		internal override void Tick(float dt)
		{
			if (!isPlaying) return;
			time += Time.realDelta * Math.Abs(pitch);
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length; else Stop();
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1, weight;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public bool enabled;
		internal List<Transform> mixing = new List<Transform>();
		public float length { get { return clip.length; } }
		public void AddMixingTransform(Transform mix) { mixing.Add(mix); }
		/// <summary>
		/// The recursive argument is ignored in this stub; in Unity, passing false limits mixing to
		/// this transform and leaves out its children.
		/// </summary>
		public void AddMixingTransform(Transform mix, bool recursive) { mixing.Add(mix); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		bool autoPlayed;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) states.Add(s = new AnimationState { name = newName });
			s.clip = clip; s.wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode;
			if (this.clip == null) this.clip = clip;
		}
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in states) if (o != s && o.layer == s.layer) { o.enabled = false; o.time = 0; }
			s.enabled = true; s.time = 0; s.weight = 1;
			return true;
		}
		public void CrossFade(string name) { CrossFade(name, 0.3f); }
		/// <summary>
		/// The clip switches at once in this stub and fadeLength is ignored, unlike Unity, which
		/// blends the weights of the old and new states over fadeLength seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength)
		{
			AnimationState s = this[name];
			if (s == null) return;
			foreach (AnimationState o in states) if (o != s && o.layer == s.layer) { o.enabled = false; o.time = 0; }
			if (!s.enabled) s.time = 0;
			s.enabled = true; s.weight = 1;
		}
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
		internal override void Tick(float dt)
		{
			if (!autoPlayed) { autoPlayed = true; if (playAutomatically && clip != null && !isPlaying) Play(clip.name); }
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.time >= s.length && s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && s.wrapMode != WrapMode.ClampForever)
				{ s.enabled = false; s.time = 0; }
			}
		}
		internal override void OnCloned()
		{
			states = states.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode, blendMode = s.blendMode, weight = s.weight }).ToList();
			autoPlayed = false;
		}
	}
}
