// Stand-in for UnityEngine.AudioSource: nothing is heard; each play is logged.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			if (clip != null) Debug.Log("Audio: play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot(AudioClip c)
		{
			if (c != null) Debug.Log("Audio: play " + c.name);
		}

		public void Stop()
		{
			if (isPlaying) Debug.Log("Audio: stop " + clip.name);
			isPlaying = false;
		}
	}
}
