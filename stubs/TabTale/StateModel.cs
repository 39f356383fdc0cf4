// Stand-in for the TabTale publisher framework's state models: the data is kept as JSON in the data folder.
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace TabTale
{
	public interface IStateData
	{
		string GetStateName();
		string ToLogString();
		IStateData Clone();
	}

	// Loads its data when made, and writes it back on Save.
	public class StateModel<T> where T : class, IStateData, new()
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		protected T _data;

		public StateModel()
		{
			_data = new T();
			string path = FilePath;
			if (File.Exists(path)) _data = JsonSerializer.Deserialize<T>(File.ReadAllText(path), options) ?? _data;
		}

		string FilePath { get { return Path.Combine(Application.persistentDataPath, _data.GetStateName() + ".json"); } }

		public bool Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(_data, _data.GetType(), options));
			return true;
		}
	}
}
