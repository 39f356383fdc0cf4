using System;
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// The nail panel: a tab for each category, the list of the chosen category's items (an eraser
/// first) that are dragged onto the hand, and the finger/hand button. The camera looks at the nails,
/// or at the wrist for bracelets.
/// </summary>
public class NailUIControl : MonoBehaviour
{
	private const string ClearButtonPrefab = "UI/button/NailClearButton";
	private const float PanelMoveTime = 0.3f;
	private const float PanelHideOffset = 300f;
	private const float CameraMoveTime = 0.5f;

	[SerializeField]
	private GameObject m_Panel;

	[SerializeField]
	private Transform m_CategoryParent;

	[SerializeField]
	private TallenorScrollControl m_ScrollControl;

	[SerializeField]
	private NailStateButton m_StateButton;

	[SerializeField]
	private Transform m_NailCamera;

	[SerializeField]
	private Transform m_BraceletsCamera;

	private List<NailCategoryButton> m_CategoryButtons;

	private NailGuideControl m_GuideControl;

	private CCNailControl m_NailControl;

	private float m_ShowX;

	private void Awake()
	{
		m_GuideControl = GetComponentInChildren<NailGuideControl>(true);
		m_ShowX = m_Panel.transform.localPosition.x;
		m_StateButton.onStateClick = OnStateClick;
	}

	/// <summary>
	/// The panel slides in.
	/// </summary>
	public void Show()
	{
		LeanTween.cancel(m_Panel);
		m_Panel.SetActive(true);
		m_Panel.transform.SetLocal_X(m_ShowX + PanelHideOffset);
		LeanTween.moveLocalX(m_Panel, m_ShowX, PanelMoveTime);
	}

	/// <summary>
	/// The guides go and the panel slides out, then onHidden.
	/// </summary>
	public void Hide(Action onHidden)
	{
		m_GuideControl.Stop();
		LeanTween.cancel(m_Panel);
		LeanTween.moveLocalX(m_Panel, m_ShowX + PanelHideOffset, PanelMoveTime).setOnComplete(() =>
		{
			m_Panel.SetActive(false);
			onHidden();
		});
	}

	/// <summary>
	/// Opens the panel on the first category, for the role's hand, its brush sized for the hand's state.
	/// </summary>
	public void Init(TallenorRoleEntity role, CCNailControl nail)
	{
		m_NailControl = nail;
		if (m_CategoryButtons == null)
		{
			m_CategoryButtons = new List<NailCategoryButton>();
			foreach (NailCategory category in Enum.GetValues(typeof(NailCategory)))
			{
				NailCategoryButton button = NailCategoryButton.Create(category, m_CategoryParent);
				button.onCategoryClick = OnCategoryClick;
				m_CategoryButtons.Add(button);
			}
		}
		m_NailControl.SetHandState(m_NailControl.m_HandState);
		ShowHandState();
		SelectCategory(m_CategoryButtons[0], null);
	}

	/// <summary>
	/// Fills the list with the eraser and the items of the category, from its start index (or its
	/// sort order) to its count, and moves the camera to its view.
	/// </summary>
	private void SelectCategory(NailCategoryButton selected, Action onArrived)
	{
		foreach (NailCategoryButton button in m_CategoryButtons)
		{
			button.Selected = button == selected;
		}
		NailCategory category = selected.category;
		Transform grid = m_ScrollControl.GridGroup.transform;
		m_ScrollControl.Clear();
		NailItemButton.Create(ClearButtonPrefab, new NailItemData(category, 0, 0), grid, m_NailControl, m_GuideControl);
		int[] sort = category.GetSortArray();
		int count = sort != null ? sort.Length : category.GetCount() - category.GetStartIndex() + 1;
		for (int i = 0; i < count; i++)
		{
			NailItemData data = new NailItemData(category, sort != null ? sort[i] : category.GetStartIndex() + i, i + 1);
			NailItemButton.Create(category.GetItemButtonPrefabsName(), data, grid, m_NailControl, m_GuideControl).name = data.key;
		}
		m_ScrollControl.GridGroup.SetInfo(category.GetGridInfo());
		m_ScrollControl.InitSize();
		MoveCamera(category, onArrived);
	}

	/// <summary>
	/// A tab opens its category and, once the camera is there, shows where its items go (the
	/// bracelet's circle from the wrist).
	/// </summary>
	private void OnCategoryClick(NailCategoryButton button)
	{
		m_GuideControl.Stop();
		SelectCategory(button, () =>
		{
			if (button.category == NailCategory.Bracelets)
			{
				m_GuideControl.InitAccessoryPosition();
			}
			m_GuideControl.ShowGuide(button.category);
		});
	}

	/// <summary>
	/// Moves the camera to the view of the category: the wrist for bracelets, else the nails.
	/// </summary>
	public void MoveCamera(NailCategory category, Action onArrived)
	{
		GameObject cam = Camera.main.gameObject;
		Transform target = category == NailCategory.Bracelets ? m_BraceletsCamera : m_NailCamera;
		LeanTween.cancel(cam);
		LeanTween.move(cam, target.position, CameraMoveTime).setOnComplete(() =>
		{
			if (onArrived != null)
			{
				onArrived();
			}
		});
	}

	/// <summary>
	/// The button switches between one nail (a bigger brush) and the open hand (a smaller one).
	/// </summary>
	private void OnStateClick()
	{
		m_NailControl.SetHandState(m_NailControl.m_HandState == NailHandState.Normal ? NailHandState.Open : NailHandState.Normal);
		ShowHandState();
	}

	private void ShowHandState()
	{
		m_StateButton.SetState(m_NailControl.m_HandState == NailHandState.Open ? NailButtonState.Hand : NailButtonState.Finger);
	}
}
