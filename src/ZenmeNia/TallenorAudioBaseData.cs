using System.Collections.Generic;
using Game;

namespace ZenmeNia
{
	/// <summary>
	/// The table of audio ids and the Resources paths of their clips; the game fills it in
	/// InitAudioDatas.
	/// </summary>
	public abstract class TallenorAudioBaseData
	{
		private readonly Dictionary<TallenorAudioID, string> m_Paths = new Dictionary<TallenorAudioID, string>();

		public abstract void InitAudioDatas();

		protected void AddAudioData(TallenorAudioID id, string path)
		{
			m_Paths[id] = path;
		}

		public string GetPath(TallenorAudioID id)
		{
			string path;
			return m_Paths.TryGetValue(id, out path) ? path : null;
		}
	}
}
