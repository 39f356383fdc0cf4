/*
 * Marks a GameObject as a nail item with a category, a finger index and a texture index.
 * CreateItemTag loads the category's model, while CreatePattern makes a bare object. For Shape
 * items, Start adds mesh colliders, taken from the nail's skinned mesh and from a separate
 * collider model. GetTouchEnable hit-tests through the first collider found, and the icon and tool
 * paths come from texture_index.
 */
using ZenmeNia;
using UnityEngine;

public class NailItemTag : MonoBehaviour
{
	public NailCategory category;

	public int index;

	public int texture_index;

	private Collider m_collider;

	private MeshCollider m_MeshCollider_01;

	private MeshCollider m_MeshCollider_02;

	[HideInInspector]
	public bool IsPatterned;

	public MeshCollider ItemMeshCollider_01
	{
		get
		{
			return m_MeshCollider_01;
		}
	}

	public MeshCollider ItemMeshCollider_02
	{
		get
		{
			return m_MeshCollider_02;
		}
	}

	public static NailItemTag CreateItemTag(NailCategory category, int fingerIndex, int texture_index, Transform parent)
	{
		string modelPath = category.GetModelPath(fingerIndex, texture_index);
		// GetModelPath gives null for categories without a model; whenever nothing is
		// instantiated, an empty object named by RV key is used.
		GameObject gameObject = TallenorLoad.Instantiate(modelPath, parent, TallenorLoad.TransStayOption.Non);
		if (gameObject == null)
		{
			gameObject = new GameObject();
			gameObject.name = category.GetRVKey(fingerIndex);
		}
		// Reparents and zeroes the local pose in both cases.
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localEulerAngles = Vector3.zero;
		NailItemTag nailItemTag = gameObject.AddComponent<NailItemTag>();
		nailItemTag.category = category;
		nailItemTag.index = fingerIndex;
		nailItemTag.texture_index = texture_index;
		return nailItemTag;
	}

	public static NailItemTag CreatePattern(int fingerIndex, int texture_index, Transform parent)
	{
		// Unlike CreateItemTag, no model is loaded and the local pose is not reset.
		GameObject gameObject = new GameObject();
		gameObject.transform.parent = parent;
		NailItemTag nailItemTag = gameObject.AddComponent<NailItemTag>();
		nailItemTag.category = NailCategory.Pattern;
		nailItemTag.index = fingerIndex;
		nailItemTag.texture_index = texture_index;
		return nailItemTag;
	}

	private void Awake()
	{
		// The first collider on this object or its children; a collider added later is picked up
		// in GetTouchEnable.
		m_collider = GetComponentInChildren<Collider>();
	}

	private void Start()
	{
		InitMeshCollider();
	}

	public void InitMeshCollider()
	{
		if (category != NailCategory.Shape)
		{
			return;
		}
		// Once the first mesh collider exists, later calls do nothing; with no skinned renderer it
		// stays null, and AddCollider then returns at once.
		if (m_MeshCollider_01 == null)
		{
			SkinnedMeshRenderer nailRenderer = base.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			if (nailRenderer != null)
			{
				m_MeshCollider_01 = nailRenderer.gameObject.AddComponent<MeshCollider>();
				m_MeshCollider_01.sharedMesh = nailRenderer.sharedMesh;
			}
			AddCollider();
		}
	}

	private void AddCollider()
	{
		if (m_MeshCollider_01 == null)
		{
			return;
		}
		if (m_MeshCollider_02 != null)
		{
			return;
		}
		string colliderPath = category.GetColliderPath(index, texture_index);
		// Spawned under this object's parent; only its skinned mesh is kept, with the renderer
		// hidden and a collider added.
		GameObject colliderObject = TallenorLoad.Instantiate(colliderPath, base.transform.parent, TallenorLoad.TransStayOption.Non);
		if (colliderObject == null)
		{
			return;
		}
		SkinnedMeshRenderer colliderRenderer = colliderObject.GetComponentInChildren<SkinnedMeshRenderer>();
		if (colliderRenderer != null)
		{
			colliderRenderer.enabled = false;
			m_MeshCollider_02 = colliderRenderer.gameObject.AddComponent<MeshCollider>();
			m_MeshCollider_02.sharedMesh = colliderRenderer.sharedMesh;
			// Moved out before the Destroy below, which would otherwise take this collider with
			// it.
			colliderRenderer.transform.parent = m_MeshCollider_01.transform.parent;
		}
		Object.Destroy(colliderObject);
	}

	public bool GetTouchEnable(Vector3 position)
	{
		if (m_collider == null)
		{
			// Falls back to a collider on this object only; with none, the item cannot be touched.
			m_collider = GetComponent<Collider>();
			if (m_collider == null)
			{
				return false;
			}
		}
		return CCCollider.GetHitEnable(m_collider, position);
	}

	public string GetIconPath()
	{
		return category.GetItemSpritePath(texture_index);
	}

	public string GetToolPath()
	{
		return category.GetItemToolPath(texture_index);
	}
}
