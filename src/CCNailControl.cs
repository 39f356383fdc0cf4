/*
 * Keeps a registry of nail item tags under this object, grouped by category, and swaps shapes,
 * patterns, rhinestones, rings and bracelets per finger. Awake fills the registry from child tags,
 * and AddItem replaces any tag with the same category and index, so each list holds at most one
 * tag per index. Pattern and rhinestone changes rebuild the shape renderer's materials into three
 * slots: base, pattern, rhinestone. InitCollider must run before SetPattern, SetRhinestone or
 * SetRing, and InitPaintDict before SetHandState, Paint or RemovePolish.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenmeNia;

public class CCNailControl : MonoBehaviour
{
	public Texture2D m_BrushTexture;

	/// <summary>
	/// Category to tags; filled only through AddItem, which keeps indexes unique within each list.
	/// </summary>
	public Dictionary<NailCategory, List<NailItemTag>> m_NailTagDict;

	protected NailColliderControl m_ColliderControl;
	public NailColliderControl ColliderControl { get { return m_ColliderControl; } }

	/// <summary>
	/// Set by InitCharacter; every setter that calls SetModified or rebinds bones needs it first.
	/// </summary>
	private NailRoleEntity m_RoleControl;

	/// <summary>
	/// Chooses the collider used for hit tests: Open uses ItemMeshCollider_01, any other state uses
	/// ItemMeshCollider_02. Assigning it directly skips the brush resizing done by SetHandState.
	/// </summary>
	public NailHandState m_HandState = NailHandState.Normal;

	/// <summary>
	/// Paint kits keyed by Shape finger index; null until InitPaintDict builds it.
	/// </summary>
	private Dictionary<int, TallenorPaintKit> m_PaintDict;

	/// <summary>
	/// Resets fingers 1 to 5 to shape 1 without copying old materials, clears their patterns and
	/// rings, and removes bracelet 1. SetShape marks the role modified, so the flag is cleared last
	/// to leave the reset state unmodified.
	/// </summary>
	public void InitCharacter(NailRoleEntity role)
	{
		m_RoleControl = role;

		for (int i = 1; i <= 5; i++) {
			SetShape(i, 1, false);
			RemovePattern(i);
			RemoveRing(i);
		}

		RemoveItem(NailCategory.Bracelets, 1);

		m_RoleControl.SetModified (false);
	}
	/// <summary>
	/// Brushes start at size 60 and spacing 30 from InitPaintDict; Normal sets 30 and 15, Open sets
	/// 15 and 7, and other states leave brushes unchanged.
	/// </summary>
	public void SetHandState(NailHandState state)
	{
		m_HandState = state;

		if (m_HandState == NailHandState.Normal) {
			foreach (var item in m_PaintDict) {
				TallenorMakeupBrush brush = item.Value.CurrentBrush;
				brush.Size = new Vector2 (30, 30);
				brush.PointMaxSpacing = new Vector2 (15, 15);
			}
		} else if (m_HandState == NailHandState.Open) {
			foreach (var item in m_PaintDict) {
				TallenorMakeupBrush brush = item.Value.CurrentBrush;
                brush.Size = new Vector2 (15, 15);
				brush.PointMaxSpacing = new Vector2 (7, 7);
			}
		}
	}

	/// <summary>
	/// Reuses a NailColliderControl already on this object or adds one, then links it to this
	/// control and the bone root.
	/// </summary>
	public void InitCollider(Transform boneRoot)
	{
		m_ColliderControl = GetComponent<NailColliderControl> ();
		if (m_ColliderControl == null) {
			m_ColliderControl = gameObject.AddComponent<NailColliderControl> ();
		}
		m_ColliderControl.SetNailControl (this, boneRoot);
	}

	void Awake()
	{
		m_NailTagDict = new Dictionary<NailCategory, List<NailItemTag>> ();
		var tags = GetComponentsInChildren<NailItemTag> ();
		foreach (var tag in tags) {
			AddItem (tag);
		}
	}

	/// <summary>
	/// Replace semantics: an existing tag at the same category and index is destroyed first.
	/// </summary>
	public void AddItem(NailItemTag tag)
	{
		RemoveItem(tag.category, tag.index);

		if (!m_NailTagDict.ContainsKey(tag.category)) {
			m_NailTagDict.Add(tag.category, new List<NailItemTag>());
		}
        m_NailTagDict[tag.category].Add(tag);
    }
	/// <summary>
	/// Removes and destroys only the first matching tag; does nothing if the category or index is
	/// absent.
	/// </summary>
	public void RemoveItem(NailCategory category, int fingerIndex)
	{
		if (!m_NailTagDict.ContainsKey (category)) {
			return;
		}

		List<NailItemTag> list = m_NailTagDict [category];
		NailItemTag target = null;
		foreach (var tag in list) {
			if (tag.category == category && tag.index == fingerIndex) {
				target = tag;
				break;
			}
		}
		if (target != null) {
			list.Remove (target);
			Destroy (target.gameObject);
		}
	}

	public NailItemTag GetItem(NailCategory category, int finger_index)
	{
		if (!m_NailTagDict.ContainsKey (category)) {
			return null;
		}

		List<NailItemTag> list = m_NailTagDict [category];
		foreach (var tag in list) {
            if (tag.index == finger_index)
            {
                return tag;
            }
        }
		return null;
	}

	/// <summary>
	/// Returns null, not an empty array, for a category never added.
	/// </summary>
	public NailItemTag[] GetItems(NailCategory category)
	{
		if (!m_NailTagDict.ContainsKey(category))
		{
			return null;
		}

		List<NailItemTag> list = m_NailTagDict[category];
		return list.ToArray();
	}

	/// <summary>
	/// Pattern and rhinestone exclude each other on a finger, so the rhinestone is cleared in both
	/// the collider control and the registry first.
	/// </summary>
	public void SetPattern(int finger_index, int texture_index)
	{
		m_ColliderControl.ClearNailTextureIndex (NailCategory.Rhinestone, finger_index);
		RemoveRhinestone (finger_index);

		NailItemTag tag = NailItemTag.CreateItemTag (NailCategory.Pattern, finger_index, texture_index, transform);
		AddItem (tag);

		// If the finger has no shape, the pattern tag stays registered but no material changes.
		NailItemTag parentTag = GetItem (NailCategory.Shape, finger_index);
		if (parentTag == null) {
			return;
		}
		SkinnedMeshRenderer ren = parentTag.GetComponentInChildren<SkinnedMeshRenderer> ();
		Material firstMaterial = ren.materials [0];

		Material newMaterial = new Material (firstMaterial);
		Texture2D texture = Resources.Load<Texture2D> (NailCategory.Pattern.GetTexturePath(texture_index));
        newMaterial.SetTexture ("_MainTex", texture);
		newMaterial.name = NailCategory.Pattern.GetRVKey (texture_index);

		// Slot 1 takes the pattern; slot 2 is carried over only when the renderer already has
		// three materials, so a two-material renderer ends with slot 2 null.
		Material[] materialArray = new Material[3];
		materialArray[0] = firstMaterial;
		materialArray[1] = newMaterial;
		if(ren.materials.Length == 3)
		{
			materialArray[2] = ren.materials[2];
		}
		ren.materials = materialArray;

		m_RoleControl.SetModified (true);
	}
	public void RemovePattern(int finger_index)
	{
		RemoveItem (NailCategory.Pattern, finger_index);

		NailItemTag parentTag = GetItem (NailCategory.Shape, finger_index);
		if (parentTag == null) {
			return;
		}
		SkinnedMeshRenderer ren = parentTag.GetComponentInChildren<SkinnedMeshRenderer> ();

		// Keeps slots 0 and 2 and leaves slot 1 null.
		Material[] materialArray = new Material[3];
		materialArray[0] = ren.materials[0];
		if(ren.materials.Length == 3)
		{
			materialArray[2] = ren.materials[2];
		}
		ren.materials = materialArray;
	}

	/// <summary>
	/// Mirror of SetPattern, writing slot 2 and keeping slot 1 when at least two materials exist.
	/// </summary>
	public void SetRhinestone(int finger_index, int texture_index)
	{
		m_ColliderControl.ClearNailTextureIndex (NailCategory.Pattern, finger_index);

		RemovePattern (finger_index);

		NailItemTag tag = NailItemTag.CreateItemTag (NailCategory.Rhinestone, finger_index, texture_index, transform);
		AddItem (tag);

		NailItemTag parentTag = GetItem (NailCategory.Shape, finger_index);
		if (parentTag == null) {
			return;
		}
		SkinnedMeshRenderer ren = parentTag.GetComponentInChildren<SkinnedMeshRenderer> ();
		Material firstMaterial = ren.materials [0];

		Material newMaterial = new Material (firstMaterial);
		Texture2D texture = Resources.Load<Texture2D> (NailCategory.Rhinestone.GetTexturePath(texture_index));
		newMaterial.SetTexture ("_MainTex", texture);
		newMaterial.name = NailCategory.Rhinestone.GetRVKey (texture_index);

		Material[] materialArray = new Material[3];
		materialArray[0] = firstMaterial;
		if(ren.materials.Length >= 2)
		{
			materialArray[1] = ren.materials[1];
		}
		materialArray[2] = newMaterial;
		ren.materials = materialArray;

		m_RoleControl.SetModified (true);
	}
	public void RemoveRhinestone(int finger_index)
	{
		RemoveItem (NailCategory.Rhinestone, finger_index);

		NailItemTag parentTag = GetItem (NailCategory.Shape, finger_index);
		if (parentTag == null) {
			return;
		}
		SkinnedMeshRenderer ren = parentTag.GetComponentInChildren<SkinnedMeshRenderer> ();

		// Keeps slots 0 and 1 and leaves slot 2 null.
		Material[] materialArray = new Material[3];
		materialArray[0] = ren.materials[0];
		if(ren.materials.Length >= 2)
		{
			materialArray[1] = ren.materials[1];
		}
		ren.materials = materialArray;
	}

	/// <summary>
	/// Builds one paint kit per Shape tag, painting on that shape's base material. The Shape
	/// category must exist, which InitCharacter ensures through SetShape.
	/// </summary>
	public void InitPaintDict()
	{
		ClearPaintData ();

		m_PaintDict = new Dictionary<int, TallenorPaintKit> ();

		List<NailItemTag> list = m_NailTagDict [NailCategory.Shape];
		foreach (var item in list) {
			SkinnedMeshRenderer ren = item.GetComponentInChildren<SkinnedMeshRenderer> ();
			Material myMat = ren.materials [0];
            TallenorPaintKit paintKit = new TallenorPaintKit(myMat, "_MainTex");
            m_PaintDict.Add(item.index, paintKit);
			paintKit.CurrentBrush = new TallenorMakeupBrush(Resources.Load<Texture2D>("nail_brush"));
			paintKit.CurrentBrush.Size = new Vector2 (60, 60);
			paintKit.CurrentBrush.PointMaxSpacing = new Vector2 (30, 30);
			paintKit.CurrentPaintMask = new TallenorMakeupMask (Texture2D.whiteTexture);
		}
	}
	public TallenorPaintKit GetPaintKit(int index)
	{
		if (m_PaintDict.ContainsKey (index)) {
			return m_PaintDict [index];
		}
		return null;
	}
	public void ClearPaintData()
	{
		if (m_PaintDict == null) {
			return;
		}
		m_PaintDict.Clear ();
	}

	/// <summary>
	/// Pattern applied by Paint; null until SetPaintPattern runs.
	/// </summary>
	TallenorMakeupPattern m_Parttern;
	public void SetPaintPattern(NailCategory category, int texture_index)
	{
		Texture2D texture = Resources.Load<Texture2D> (category.GetTexturePath(texture_index));

		m_Parttern = new TallenorMakeupPattern (texture, TallenorMakeupPattern.FillMode.CanvasArea);

		Resources.UnloadAsset (texture);
	}
	/// <summary>
	/// Every shape whose active collider is hit at screenPos is painted at the hit UV and marked
	/// patterned. onPaint and SetModified run once per hit nail, so overlapping nails trigger them
	/// more than once.
	/// </summary>
	public void Paint(Vector3 screenPos, System.Action onPaint)
	{
		NailItemTag[] items = GetItems (NailCategory.Shape);

		foreach (var item in items) {
			MeshCollider collider = m_HandState == NailHandState.Open ? item.ItemMeshCollider_01 : item.ItemMeshCollider_02;
			RaycastHit hit = CCCollider.GetColliderHit (collider, screenPos);
			if (hit.collider == null) {
				continue;
			}
			TallenorPaintKit kit = GetPaintKit (item.index);
			kit.IsEraseMode = false;
			kit.CurrentPattern = m_Parttern;
            kit.Paint (hit.textureCoord);
			item.IsPatterned = true;

			if (onPaint != null) {
				onPaint ();
			}

			m_RoleControl.SetModified (true);
		}
	}
	/// <summary>
	/// Only patterned nails under the point are reset, and onRemove receives each reset finger's
	/// index.
	/// </summary>
	public void RemovePolish(Vector3 screenPos, System.Action<int> onRemove)
	{
		NailItemTag[] items = GetItems (NailCategory.Shape);

		foreach (var item in items) {
			if (!item.IsPatterned) {
				continue;
			}
			MeshCollider collider = m_HandState == NailHandState.Open ? item.ItemMeshCollider_01 : item.ItemMeshCollider_02;
			RaycastHit hit = CCCollider.GetColliderHit (collider, screenPos);
			if (hit.collider == null) {
				continue;
			}
			RemoveItemPolish (item);

			if (onRemove != null) {
				onRemove (item.index);
			}
		}
	}
	/// <summary>
	/// Clears IsPatterned first, so a repeated call returns early; then resets the kit's base
	/// material to polish texture 1.
	/// </summary>
	void RemoveItemPolish(NailItemTag item)
	{
		if (!item.IsPatterned) {
			return;
		}

		item.IsPatterned = false;
		TallenorPaintKit kit = GetPaintKit (item.index);
		Texture2D texture = Resources.Load<Texture2D> (NailCategory.Polish.GetTexturePath (1));
		SkinnedMeshRenderer ren = item.GetComponentInChildren<SkinnedMeshRenderer> ();
        kit.ResetTexture(ren.materials[0], texture);
		Resources.UnloadAsset (texture);
	}

	/// <summary>
	/// A ring uses two tags, at finger_index and finger_index + 5, each under its own ring root
	/// from the collider control; for example finger 2 uses indexes 2 and 7.
	/// </summary>
	public void SetRing(int finger_index, int texture_index)
	{
		int index_1 = finger_index;
		int index_2 = finger_index + 5;

		Transform root_1 = m_ColliderControl.GetRingRoot (index_1);
		Transform root_2 =  m_ColliderControl.GetRingRoot (index_2);

		NailItemTag tag_1 = NailItemTag.CreateItemTag (NailCategory.Ring, index_1, texture_index, root_1);
		NailItemTag tag_2 = NailItemTag.CreateItemTag (NailCategory.Ring, index_2, texture_index, root_2);

		AddItem (tag_1);
		AddItem (tag_2);

		m_RoleControl.SetModified (true);
	}

	public void RemoveRing(int finger_index)
	{
		RemoveItem (NailCategory.Ring, finger_index);
		RemoveItem (NailCategory.Ring, finger_index + 5);
	}

	/// <summary>
	/// With copyMat, the new shape takes the old shape's materials and IsPatterned before AddItem
	/// destroys the old one. This order keeps pattern, rhinestone and paint.
	/// </summary>
	public void SetShape(int finger_index, int texture_index, bool copyMat = true)
	{
		NailItemTag itemTag = NailItemTag.CreateItemTag (NailCategory.Shape, finger_index, texture_index, transform);
		if (copyMat) {
			NailItemTag oldTag = GetItem (NailCategory.Shape, finger_index);
			if (oldTag != null) {
				itemTag.IsPatterned = oldTag.IsPatterned;

				Renderer oldRen = oldTag.GetComponentInChildren<SkinnedMeshRenderer> ();
				Material[] materialArray = oldRen.materials;

				Renderer newRen = itemTag.GetComponentInChildren<SkinnedMeshRenderer> ();
				newRen.materials = materialArray;
			}
		}

		m_RoleControl.role.Dress.RebindModelBone (itemTag.gameObject);

		AddItem (itemTag);

		m_RoleControl.SetModified (true);
	}

	/// <summary>
	/// Bracelets are replaced by index like other items, then bound to the model's bones.
	/// </summary>
	public void SetAccessory(int finger_index, int texture_index)
	{
		NailItemTag itemTag = NailItemTag.CreateItemTag (NailCategory.Bracelets, finger_index, texture_index, transform);

		AddItem (itemTag);

		m_RoleControl.role.Dress.RebindModelBone (itemTag.gameObject);

		m_RoleControl.SetModified (true);
	}
}
