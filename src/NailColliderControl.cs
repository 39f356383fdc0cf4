/*
 * Builds and tracks touch targets on a rigged hand model. SetNailControl must run first, because
 * InitColliderDict reads both m_BoneRoot and m_NailControl. InitColliderDict finds ring sockets
 * and nail bones by fixed hierarchy paths, then hangs small sphere colliders tagged with
 * NailItemTag on them, one per category and finger. The tags are grouped by category in
 * m_ColliderDict. The lookup methods read that dictionary, so they need InitColliderDict to have
 * run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NailColliderControl : TabTale.GameView
{
	/// <summary>
	/// Per category, the tags in creation order; lookups walk these lists front to back.
	/// </summary>
	private Dictionary<NailCategory, List<NailItemTag>> m_ColliderDict;

	/// <summary>
	/// Ring slot 1 to 10 mapped to its socket; only paths that resolved are stored.
	/// </summary>
	private Dictionary<int, Transform> m_RingDict;

	private Transform m_AccessoryTransform;

	/// <summary>
	/// Entry i-1 is the nail bone of finger i, from 1 to 5.
	/// </summary>
	private List<string> nail_pathlist = new List<string>
	{
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger0/Bip001 L Finger01/Bip001 L Finger02/nail_001",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger1/Bip001 L Finger11/Bip001 L Finger12/nail_002",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger2/Bip001 L Finger21/Bip001 L Finger22/nail_003",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger3/Bip001 L Finger31/Bip001 L Finger32/nail_004",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger4/Bip001 L Finger41/Bip001 L Finger42/nail_005"
	};

	/// <summary>
	/// Ten ring sockets: entries 1 to 5 are under the "L" hand, and 6 to 10 under the "R" hand.
	/// </summary>
	private List<string> ring_pathlist = new List<string>
	{
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger0/Bip001 L Finger01/ring_001",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger1/ring_002",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger2/ring_003",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger3/ring_004",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger4/ring_005",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger0/Bip001 R Finger01/ring_006",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger1/ring_007",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger2/ring_008",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger3/ring_009",
		"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger4/ring_010"
	};

	/// <summary>
	/// The anchor exposed through AccessoryTransform, resolved in InitRingDict.
	/// </summary>
	private string accessory_path = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/accessories_01";

	private CCNailControl m_NailControl;

	private Transform m_BoneRoot;

	public Transform AccessoryTransform
	{
		get
		{
			return m_AccessoryTransform;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public void SetNailControl(CCNailControl nail, Transform bone)
	{
		m_NailControl = nail;
		m_BoneRoot = bone;
	}

	public void InitColliderDict(Transform braceletsColliderRoot)
	{
		// Fills m_RingDict first, because GetRingRoot in the loop below reads it.
		InitRingDict();
		m_ColliderDict = new Dictionary<NailCategory, List<NailItemTag>>();
		// For fingers 1 to 5, a missing bone is logged and that finger gets no colliders at all,
		// including no ring collider.
		for (int i = 1; i <= 5; i++)
		{
			string path = nail_pathlist[i - 1];
			Transform bone = m_BoneRoot.Find(path);
			if (bone == null)
			{
				Debug.LogError("lost : " + path);
				continue;
			}
			// Shape, Pattern and Rhinestone share the same nail bone, but each gets its own sphere
			// so it can be looked up by category.
			AddColliderTag(bone, NailCategory.Shape, i);
			AddColliderTag(bone, NailCategory.Pattern, i);
			AddColliderTag(bone, NailCategory.Rhinestone, i);
			// Only ring slots 1 to 5 get colliders here; slots 6 to 10 are reachable through
			// GetRingRoot alone.
			Transform ringRoot = GetRingRoot(i);
			if (ringRoot != null)
			{
				AddColliderTag(ringRoot, NailCategory.Ring, i);
			}
		}
		// A single bracelet target with index 1 and radius 0.02, twice the default.
		AddColliderTag(braceletsColliderRoot, NailCategory.Bracelets, 1, 0.02f);
	}

	private void InitRingDict()
	{
		m_RingDict = new Dictionary<int, Transform>();
		for (int i = 1; i <= 10; i++)
		{
			string path = ring_pathlist[i - 1];
			Transform bone = m_BoneRoot.FindChild(path);
			if (bone == null)
			{
				Debug.LogError("lost : " + path);
			}
			else
			{
				m_RingDict.Add(i, bone);
			}
		}
		// Stays null when the path isn't found; unlike the rings, no error is logged.
		m_AccessoryTransform = m_BoneRoot.FindChild(accessory_path);
	}

	public Transform GetRingRoot(int index)
	{
		if (m_RingDict == null)
		{
			return null;
		}
		if (!m_RingDict.ContainsKey(index))
		{
			return null;
		}
		return m_RingDict[index];
	}

	private void AddColliderTag(Transform root, NailCategory category, int index, float radius = 0.01f)
	{
		// Each tag lives on a new GameObject parented to root with zero local position and
		// rotation, so the sphere sits on the bone's pivot and follows it.
		SphereCollider sphereCollider = new GameObject().AddComponent<SphereCollider>();
		sphereCollider.radius = radius;
		sphereCollider.transform.parent = root;
		sphereCollider.transform.localPosition = Vector3.zero;
		sphereCollider.transform.localEulerAngles = Vector3.zero;
		NailItemTag nailItemTag = sphereCollider.gameObject.AddComponent<NailItemTag>();
		nailItemTag.category = category;
		nailItemTag.index = index;
		// Named by RV key; for example, Ring 2 gives "nailsalon_ring_002".
		nailItemTag.name = category.GetRVKey(nailItemTag.index);
		// Copies the texture index of whatever item the nail control reports for this slot; with
		// none, it keeps the default 0.
		NailItemTag item = m_NailControl.GetItem(category, index);
		if (item != null)
		{
			nailItemTag.texture_index = item.texture_index;
		}
		if (!m_ColliderDict.ContainsKey(category))
		{
			m_ColliderDict.Add(category, new List<NailItemTag>());
		}
		m_ColliderDict[category].Add(nailItemTag);
	}

	public NailItemTag GetTouchCollider(NailCategory category, Vector3 position)
	{
		if (!m_ColliderDict.ContainsKey(category))
		{
			return null;
		}
		List<NailItemTag> list = m_ColliderDict[category];
		// The first tag in list order whose collider accepts the position wins, so overlapping
		// spheres resolve by creation order.
		foreach (NailItemTag item in list)
		{
			if (item.GetTouchEnable(position))
			{
				return item;
			}
		}
		return null;
	}

	public NailItemTag GetColliderTag(NailCategory category, int index)
	{
		if (!m_ColliderDict.ContainsKey(category))
		{
			return null;
		}
		List<NailItemTag> list = m_ColliderDict[category];
		foreach (NailItemTag item in list)
		{
			if (item.index == index)
			{
				return item;
			}
		}
		return null;
	}

	public List<NailItemTag> GetColliderList(NailCategory category)
	{
		if (!m_ColliderDict.ContainsKey(category))
		{
			return new List<NailItemTag>();
		}
		// The stored list itself is returned, so changes to it change the dictionary; an unknown
		// category gets a fresh empty list that is not stored.
		return m_ColliderDict[category];
	}

	public void Clear()
	{
		// Returns with nothing to do if InitColliderDict never ran.
		if (m_ColliderDict == null)
		{
			return;
		}
		foreach (KeyValuePair<NailCategory, List<NailItemTag>> item in m_ColliderDict)
		{
			foreach (NailItemTag tag in item.Value)
			{
				UnityEngine.Object.Destroy(tag.gameObject);
			}
		}
	}

	public void ClearNailTextureIndex(NailCategory category, int index)
	{
		NailItemTag colliderTag = GetColliderTag(category, index);
		// 0 is the same value a tag has when no item was applied to its slot.
		colliderTag.texture_index = 0;
	}
}
