// Stand-in for the TabTale publisher framework's popups: the modality manager opens the named prefab under the popup canvas and closes it.
using System;
using UnityEngine;

namespace TabTale
{
	public enum IModalMaskType { NonMasked, Masked }

	public interface IModalHandle
	{
		string PrefabPath { get; }
		event Action<IModalHandle> CloseCompleteEvent;
	}

	public class AppModalHandle : IModalHandle
	{
		public AppModalHandle(string prefabPath, IModalMaskType maskType)
		{
			PrefabPath = prefabPath;
			MaskType = maskType;
		}

		public string PrefabPath { get; private set; }
		public IModalMaskType MaskType { get; private set; }
		public event Action<IModalHandle> CloseCompleteEvent;

		internal void Closed()
		{
			if (CloseCompleteEvent != null) CloseCompleteEvent(this);
		}
	}

	public interface IModalityManager
	{
		IModalHandle Add(AppModalHandle handle, bool isOverriding, bool isQueued);
	}

	public class ModalityManager : IModalityManager
	{
		readonly Transform popupParent;

		public ModalityManager(Transform popupParent) { this.popupParent = popupParent; }

		public IModalHandle Add(AppModalHandle handle, bool isOverriding, bool isQueued)
		{
			Debug.Log("Modality: open " + handle.PrefabPath + " (" + handle.MaskType + ")");
			GameObject prefab = Resources.Load<GameObject>(handle.PrefabPath);
			GameObject popup = UnityEngine.Object.Instantiate(prefab, popupParent, false);
			popup.name = prefab.name;
			AppModalView view = popup.GetComponent<AppModalView>() ?? popup.AddComponent<AppModalView>();
			view.handle = handle;
			return handle;
		}
	}

	public class AppModalView : MonoBehaviour
	{
		internal AppModalHandle handle;

		public void Close()
		{
			Debug.Log("Modality: close " + name);
			Destroy(gameObject);
			if (handle != null) handle.Closed();
		}
	}
}
