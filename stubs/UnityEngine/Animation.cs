// Stand-in for UnityEngine's Animator and legacy Animation: no clip data exists, so they record the state or clip played; a blank clip lasts 1 s.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public struct AnimatorStateInfo
	{
		internal string state;
		public float length { get { return 1f; } }
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) { return state != null && (name == state || name == "Base Layer." + state); }
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}

	// No animation events fire: they live in clip data that does not exist.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		float playedAt;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; }
		// The state last played (null before any), for the dump.
		public string CurrentState { get; private set; }

		public Animator() { speed = 1f; }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

		// Without a time, the state playing goes on; another state starts from its beginning.
		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (float.IsNegativeInfinity(normalizedTime) && stateName == CurrentState) return;
			CurrentState = stateName;
			playedAt = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
		}

		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { bool v; return parameters.TryGetValue(name, out v) && v; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = CurrentState, normalizedTime = CurrentState == null ? 0f : (Time.time - playedAt) * speed };
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			if (CurrentState == null) return new AnimatorClipInfo[0];
			return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = CurrentState }, weight = 1f } };
		}
	}

	// Holds a blank clip of every name asked for; the default clip is named after its object.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip defaultClip;
		float playedAt;
		public WrapMode wrapMode { get; set; }
		// The clip last played (null before any or after Stop), for the dump.
		public string CurrentClip { get; private set; }

		public AnimationClip clip
		{
			get { return defaultClip ?? (defaultClip = GetClip(gameObject.name)); }
			set { defaultClip = value; }
		}

		public bool isPlaying { get { return CurrentClip != null && (wrapMode == WrapMode.Loop || Time.time - playedAt < 1f); } }
		public bool IsPlaying(string name) { return isPlaying && CurrentClip == name; }

		public AnimationClip GetClip(string name)
		{
			AnimationClip found;
			if (!clips.TryGetValue(name, out found)) clips[name] = found = new AnimationClip { name = name };
			return found;
		}

		public bool Play() { return Play(clip.name); }

		// An animation on an inactive object does not play.
		public bool Play(string animation)
		{
			if (!isActiveAndEnabled) return false;
			CurrentClip = animation;
			playedAt = Time.time;
			return true;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { CurrentClip = null; }
	}
}
