// Stand-in for UnityEngine.AudioSource: nothing is heard; each play is logged, and so is a clip cut off before its end.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;
		AudioClip playing;
		float playedAt;

		public bool isPlaying { get { return playing != null && (loop || Time.time - playedAt < playing.length); } }

		public void Play()
		{
			Stop();
			playing = clip;
			playedAt = Time.time;
			if (clip != null) Debug.Log("Audio: play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot(AudioClip c)
		{
			if (c != null) Debug.Log("Audio: play " + c.name);
		}

		public void Stop()
		{
			if (isPlaying) Debug.Log("Audio: stop " + playing.name);
			playing = null;
		}
	}
}
