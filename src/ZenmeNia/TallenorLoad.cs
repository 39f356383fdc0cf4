using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Makes objects from the prefabs under Resources and puts them under a parent.
	/// </summary>
	public static class TallenorLoad
	{
		/// <summary>
		/// Non puts the object at the parent's origin; Local keeps the prefab's own local place,
		/// turn and scale.
		/// </summary>
		public enum TransStayOption
		{
			Non,
			Local,
		}

		public static GameObject Instantiate(string path, Transform parent, TransStayOption option)
		{
			GameObject prefab = Resources.Load<GameObject>(path);
			return prefab == null ? null : Place(prefab, parent, option);
		}

		public static T Instantiate<T>(string path, Transform parent, TransStayOption option = TransStayOption.Non) where T : Component
		{
			T prefab = Resources.Load<T>(path);
			return prefab == null ? null : Place(prefab.gameObject, parent, option).GetComponent<T>();
		}

		public static GameObject InstantiateOrCreate(string path, Transform parent, TransStayOption option)
		{
			return Instantiate(path, parent, option) ?? Place(new GameObject(path), parent, option);
		}

		public static T InstantiateOrCreate<T>(string path, Transform parent, TransStayOption option) where T : Component
		{
			T item = Instantiate<T>(path, parent, option);
			return item != null ? item : GetOrAddComponent<T>(InstantiateOrCreate(path, parent, option));
		}

		/// <summary>
		/// Gives the T already under the parent, or makes one there.
		/// </summary>
		public static T InstantiateOrCreateInChildren<T>(string path, Transform parent) where T : Component
		{
			T item = parent.GetComponentInChildren<T>(true);
			return item != null ? item : InstantiateOrCreate<T>(path, parent, TransStayOption.Non);
		}

		public static T GetOrAddComponent<T>(GameObject go) where T : Component
		{
			T c = go.GetComponent<T>();
			return c != null ? c : go.AddComponent<T>();
		}

		static GameObject Place(GameObject prefab, Transform parent, TransStayOption option)
		{
			GameObject go = Object.Instantiate(prefab, parent, false);
			go.name = prefab.name;
			if (option == TransStayOption.Non)
			{
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
			}
			return go;
		}
	}
}
