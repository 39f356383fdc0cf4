/*
 * Keeps records as text by key in a serializable state object and reads them back as strings, ints
 * or bools. The typed getters parse the stored text, so a missing or unparsable record reads as
 * empty, 0 or false. Temporary unlocks are bool records under a prefixed key per item id.
 */
using System.Collections.Generic;
using TabTale;

namespace Game
{
	[System.Serializable]
	public class GameRecordStateData : IStateData
	{
		public Dictionary<string, string> records = new Dictionary<string, string>();

		public string GetStateName()
		{
			return "GameRecordState";
		}

		public string ToLogString()
		{
			return "records:" + records.Count;
		}

		public IStateData Clone()
		{
			GameRecordStateData data = new GameRecordStateData();
			// The clone gets its own dictionary, so its records can change without altering this
			// object's.
			data.records = new Dictionary<string, string>(records);
			return data;
		}
	}

	/// <summary>
	/// The game's saved records by key; each write is saved at once.
	/// </summary>
	public class GameRecordStateModel : StateModel<GameRecordStateData>
	{
		private const string ShowHowToPlayKey = "ShowHowToPlay";
		private const string TempUnlockedKey = "TempUnlocked_";

		/// <summary>
		/// True until the contest's how-to-play popup has been shown once.
		/// </summary>
		public bool ShowHowToPlay
		{
			// With no record yet the flag reads true; once written, the stored text decides.
			get { return !HasKey(ShowHowToPlayKey) || GetBool(ShowHowToPlayKey); }
			set { SetData(ShowHowToPlayKey, value); }
		}

		/// <summary>
		/// Unlocks the item that a reward video was watched for, until RemoveTempUnlocked.
		/// </summary>
		public void AddTempUnlocked(string id)
		{
			SetData(TempUnlockedKey + id, true);
		}

		public bool IsTempUnlocked(string id)
		{
			return GetBool(TempUnlockedKey + id);
		}

		public void RemoveTempUnlocked(string id)
		{
			// Remove returns false for an absent id, so nothing is saved then.
			if (_data.records.Remove(TempUnlockedKey + id))
			{
				Save();
			}
		}

		public bool HasKey(string key)
		{
			return _data.records.ContainsKey(key);
		}

		public void SetData(string key, string value)
		{
			_data.records[key] = value;
			Save();
		}

		public void SetData(string key, int value)
		{
			SetData(key, value.ToString());
		}

		public void SetData(string key, bool value)
		{
			// Stored as "True" or "False", which GetBool's bool.TryParse reads back.
			SetData(key, value.ToString());
		}

		public string GetString(string key)
		{
			string value;
			return _data.records.TryGetValue(key, out value) ? value : string.Empty;
		}

		public int GetInt(string key)
		{
			int value;
			// A missing key or text such as "abc" reads as 0.
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public bool GetBool(string key)
		{
			bool value;
			return bool.TryParse(GetString(key), out value) && value;
		}
	}
}
