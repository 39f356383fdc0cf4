using Game;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Plays the clips of the audio table: one-shot sounds on a shared source, looping ones on a
	/// source of the object that makes them.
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
			Play(s_Source, id, loop);
		}

		public static void PlayOnTarget(GameObject target, TallenorAudioID id, bool loop = false)
		{
			Play(TallenorLoad.GetOrAddComponent<AudioSource>(target), id, loop);
		}

		public static void StopOnTarget(GameObject target)
		{
			AudioSource source = target.GetComponent<AudioSource>();
			if (source != null)
			{
				source.Stop();
			}
		}

		private static void Play(AudioSource source, TallenorAudioID id, bool loop)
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
			source.clip = clip;
			source.loop = loop;
			source.Play();
		}
	}
}
