using Game;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Plays the clips of the audio table: sounds on a shared source (one-shots unless they loop, so
	/// that they do not cut each other off), or on a source of the object that makes them.
	/// </summary>
	public static class TallenorAudio
	{
		private static TallenorAudioBaseData s_Datas;
		private static AudioSource s_Source;

		public static bool IsOn = true;

		public static void Init(TallenorAudioBaseData datas)
		{
			s_Datas = datas;
			s_Datas.InitAudioDatas();
		}

		public static void PlaySound(TallenorAudioID id, bool loop = false)
		{
			if (s_Source == null)
			{
				GameObject go = new GameObject("TallenorAudio");
				Object.DontDestroyOnLoad(go);
				s_Source = go.AddComponent<AudioSource>();
			}
			Play(s_Source, id, loop, !loop);
		}

		public static void PlayOnTarget(GameObject target, TallenorAudioID id, bool loop = false)
		{
			Play(TallenorLoad.GetOrAddComponent<AudioSource>(target), id, loop, false);
		}

		public static void StopOnTarget(GameObject target)
		{
			AudioSource source = target.GetComponent<AudioSource>();
			if (source != null)
			{
				source.Stop();
			}
		}

		private static void Play(AudioSource source, TallenorAudioID id, bool loop, bool oneShot)
		{
			if (!IsOn || s_Datas == null)
			{
				return;
			}
			AudioClip clip = Resources.Load<AudioClip>(s_Datas.GetPath(id));
			if (clip == null)
			{
				return;
			}
			if (oneShot)
			{
				source.PlayOneShot(clip);
				return;
			}
			source.clip = clip;
			source.loop = loop;
			source.Play();
		}
	}
}
