using System;
using System.Collections.Generic;
using TabTale;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Puts makeup on the current role. An item dragged over the part of the face that its category
	/// makes up paints that part's layer where it passes (a change-texture category gives the part
	/// the item's texture instead); the clear tool takes its category off where it touches. Init
	/// starts the makeup panel for a role; Clear takes all makeup off.
	/// </summary>
	public class TallenorMakeupControl : GameView
	{
		public Action<string> OnPaintCallback;

		[SerializeField]
		private MakeupUIControl m_UIControl;

		private TallenorRoleBody m_Body;
		private readonly Dictionary<TallenorMakeupPaintLayer, TallenorMakeupPaintKit> m_Kits = new Dictionary<TallenorMakeupPaintLayer, TallenorMakeupPaintKit>();
		private readonly Dictionary<Material, Texture> m_ChangedTextures = new Dictionary<Material, Texture>();
		private readonly List<Collider> m_AddedColliders = new List<Collider>();
		private TallenorMakeupItemButton m_CurItem;
		private Texture2D m_ItemTexture;
		private bool m_Painted;

		[Inject]
		public ITallenorMakeupData MakeupData { get; set; }

		[Inject]
		public TallenorMakeupItemBtnStartDragSignal itemBtnStartDragSignal { get; set; }

		[Inject]
		public TallenorMakeupPaintSignal makeupPaintSignal { get; set; }

		[Inject]
		public TallenorMakeupPaintEndSignal paintEndSignal { get; set; }

		[Inject]
		public MakeupClearSignal makeupClearSignal { get; set; }

		protected override void AddListeners()
		{
			base.AddListeners();
			itemBtnStartDragSignal.AddListener(OnItemStartDrag);
			makeupPaintSignal.AddListener(OnPaint);
			paintEndSignal.AddListener(OnPaintEnd);
			makeupClearSignal.AddListener(OnClear);
		}

		protected override void RemoveListeners()
		{
			itemBtnStartDragSignal.RemoveListener(OnItemStartDrag);
			makeupPaintSignal.RemoveListener(OnPaint);
			paintEndSignal.RemoveListener(OnPaintEnd);
			makeupClearSignal.RemoveListener(OnClear);
			base.RemoveListeners();
		}

		public void Init(TallenorRoleBody body)
		{
			Clear();
			m_Body = body;
			m_UIControl.Init();
		}

		/// <summary>
		/// The parts get their own textures back, and lose the colliders that painting gave them.
		/// </summary>
		public void Clear()
		{
			foreach (TallenorMakeupPaintKit kit in m_Kits.Values)
			{
				kit.CleanTexture();
			}
			foreach (KeyValuePair<Material, Texture> pair in m_ChangedTextures)
			{
				pair.Key.mainTexture = pair.Value;
			}
			foreach (Collider collider in m_AddedColliders)
			{
				Destroy(collider);
			}
			m_Kits.Clear();
			m_ChangedTextures.Clear();
			m_AddedColliders.Clear();
			m_CurItem = null;
		}

		private void OnItemStartDrag(TallenorMakeupItemButton pButton)
		{
			m_CurItem = pButton;
			m_Painted = false;
			m_ItemTexture = GetItemTexture(pButton.MakeupItemData);
			TallenorMakeupCategoryData data = MakeupData.GetCategoryData(pButton.MakeupItemData.Category);
			if (data.PaintData is TallenorMakeupCategoryPaintData_PaintTexture)
			{
				TallenorMakeupPaintKit kit = SetupKit(data, GetKit(data.PaintLayer));
				kit.CurrentPattern = new TallenorMakeupPattern(m_ItemTexture, TallenorMakeupPattern.FillMode.CanvasArea);
			}
		}

		/// <summary>
		/// A stroke breaks where the item leaves the part; the first paint of a drag is reported.
		/// </summary>
		private void OnPaint(Vector2 screenPos, TallenorMakeupCategory category)
		{
			if (m_CurItem == null || m_CurItem.MakeupItemData.Category != category)
			{
				return;
			}
			TallenorMakeupCategoryData data = MakeupData.GetCategoryData(category);
			Vector2 uv;
			bool onPart = GetHit(data.PaintLayer, screenPos, out uv);
			if (data.PaintData is TallenorMakeupCategoryPaintData_PaintTexture)
			{
				TallenorMakeupPaintKit kit = GetKit(data.PaintLayer);
				if (!onPart)
				{
					kit.PaintEnd();
					return;
				}
				kit.Paint(uv);
			}
			else if (onPart)
			{
				Material mat = GetTarget(data.PaintLayer).material;
				if (!m_ChangedTextures.ContainsKey(mat))
				{
					m_ChangedTextures.Add(mat, mat.mainTexture);
				}
				mat.mainTexture = m_ItemTexture;
			}
			else
			{
				return;
			}
			if (!m_Painted)
			{
				m_Painted = true;
				if (OnPaintCallback != null)
				{
					OnPaintCallback(m_CurItem.name);
				}
			}
		}

		private void OnPaintEnd(TallenorMakeupCategory category)
		{
			TallenorMakeupPaintKit kit;
			if (m_Kits.TryGetValue(MakeupData.GetCategoryData(category).PaintLayer, out kit))
			{
				kit.PaintEnd();
			}
			m_CurItem = null;
		}

		/// <summary>
		/// Erases the category's canvas layer under the brush at the touch, or gives a changed part
		/// its own texture back.
		/// </summary>
		private void OnClear(TallenorMakeupCategory category)
		{
			TallenorMakeupCategoryData data = MakeupData.GetCategoryData(category);
			Vector2 uv;
			if (m_Body == null || !GetHit(data.PaintLayer, Input.mousePosition, out uv))
			{
				return;
			}
			TallenorMakeupPaintKit kit;
			Material mat = GetTarget(data.PaintLayer).material;
			Texture original;
			if (m_Kits.TryGetValue(data.PaintLayer, out kit) && data.PaintData is TallenorMakeupCategoryPaintData_PaintTexture)
			{
				SetupKit(data, kit).IsEraseMode = true;
				kit.Paint(uv);
				kit.PaintEnd();
				kit.IsEraseMode = false;
			}
			else if (m_ChangedTextures.TryGetValue(mat, out original))
			{
				m_ChangedTextures.Remove(mat);
				mat.mainTexture = original;
			}
		}

		private TallenorMakeupPaintKit SetupKit(TallenorMakeupCategoryData data, TallenorMakeupPaintKit kit)
		{
			TallenorMakeupCategoryPaintData_PaintTexture paintData = (TallenorMakeupCategoryPaintData_PaintTexture)data.PaintData;
			kit.CurrentBrush = new TallenorMakeupBrush(Resources.Load<Texture2D>(paintData.paintBrushPath));
			kit.CurrentBrush.Size = paintData.BrushSize;
			kit.CurrentPaintMask = string.IsNullOrEmpty(paintData.paintMaskPath) ? null : new TallenorMakeupMask(Resources.Load<Texture2D>(paintData.paintMaskPath));
			kit.SetCurrentCanvasLayer(paintData.paintLayerId);
			kit.IsEraseMode = false;
			return kit;
		}

		private TallenorMakeupPaintKit GetKit(TallenorMakeupPaintLayer layer)
		{
			TallenorMakeupPaintKit kit;
			if (!m_Kits.TryGetValue(layer, out kit))
			{
				string texProperty = layer == TallenorMakeupPaintLayer.Head_Layer1 ? "_DetailTex1" : layer == TallenorMakeupPaintLayer.Head_Layer2 ? "_DetailTex2" : "_MainTex";
				kit = new TallenorMakeupPaintKit(GetTarget(layer).material, texProperty);
				m_Kits.Add(layer, kit);
			}
			return kit;
		}

		/// <summary>
		/// The part of the face that the layer is on: the head's textures, or a part of its own.
		/// </summary>
		private Renderer GetTarget(TallenorMakeupPaintLayer layer)
		{
			switch (layer)
			{
				case TallenorMakeupPaintLayer.EyeLash:
					return m_Body.GetRenderer(TallenorRoleRendererID.Eyelash);
				case TallenorMakeupPaintLayer.Eye:
					return m_Body.GetRenderer(TallenorRoleRendererID.Eye);
				case TallenorMakeupPaintLayer.EyeBrow:
					return m_Body.GetRenderer(TallenorRoleRendererID.Eyebrow);
				default:
					return m_Body.GetRenderer(TallenorRoleRendererID.Head);
			}
		}

		/// <summary>
		/// Where the screen point falls on the layer's part (its texture coordinate); the part gets a
		/// collider of its mesh the first time.
		/// </summary>
		private bool GetHit(TallenorMakeupPaintLayer layer, Vector3 screenPos, out Vector2 uv)
		{
			Renderer target = GetTarget(layer);
			Collider collider = target.GetComponent<Collider>();
			if (collider == null)
			{
				MeshCollider meshCollider = target.gameObject.AddComponent<MeshCollider>();
				meshCollider.sharedMesh = ((SkinnedMeshRenderer)target).sharedMesh;
				m_AddedColliders.Add(meshCollider);
				collider = meshCollider;
			}
			RaycastHit hit = CCCollider.GetColliderHit(collider, screenPos);
			uv = hit.textureCoord;
			return hit.collider != null;
		}

		/// <summary>
		/// The item's texture; for an item without one, a texture of the colour in the middle of its
		/// swatch icon.
		/// </summary>
		private static Texture2D GetItemTexture(TallenorMakeupItemData item)
		{
			if (!string.IsNullOrEmpty(item.m_TexturePath))
			{
				return Resources.Load<Texture2D>(item.m_TexturePath);
			}
			Sprite icon = Resources.Load<Sprite>(item.m_IconPaths[0]);
			Texture2D texture = new Texture2D(1, 1);
			texture.name = item.m_IconPaths[0];
			texture.SetPixel(0, 0, icon.texture.GetPixel((int)icon.rect.center.x, (int)icon.rect.center.y));
			texture.Apply();
			return texture;
		}
	}
}
