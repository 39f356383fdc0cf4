using TabTale;

namespace ZenmeNia
{
	[System.Serializable]
	public class TallenorGlobalRecordData : IStateData
	{
		public bool firstTimeFlowOver;

		public string GetStateName()
		{
			return "TallenorGlobalRecord";
		}

		public string ToLogString()
		{
			return "firstTimeFlowOver:" + firstTimeFlowOver;
		}

		public IStateData Clone()
		{
			TallenorGlobalRecordData data = new TallenorGlobalRecordData();
			data.firstTimeFlowOver = firstTimeFlowOver;
			return data;
		}
	}

	/// <summary>
	/// The records of the whole game, kept across restarts.
	/// </summary>
	public class TallenorGlobalRecordModel : StateModel<TallenorGlobalRecordData>
	{
		/// <summary>
		/// True once the first-time flow (the guided first play) is over.
		/// </summary>
		public bool FirstTimeFlowOver
		{
			get { return _data.firstTimeFlowOver; }
			set
			{
				_data.firstTimeFlowOver = value;
				Save();
			}
		}
	}
}
