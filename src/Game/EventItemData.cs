namespace Game
{
	/// <summary>
	/// A contest event: its name, how it is unlocked, the stage it is shown on and the dress-up
	/// wardrobes whose clothes match it.
	/// </summary>
	public class EventItemData
	{
		public string m_EventName;
		public string m_FlurryName;
		public EventStatusType m_EventStatusType;
		public string m_ScenePath;
		public string[] m_Scenes;

		public EventItemData(string name, EventStatusType statusType, string scenePath, params string[] scenes)
		{
			m_EventName = name;
			m_FlurryName = name;
			m_EventStatusType = statusType;
			m_ScenePath = scenePath;
			m_Scenes = scenes;
		}
	}
}
