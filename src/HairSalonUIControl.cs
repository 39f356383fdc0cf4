/*
 * The salon side panel. It wires each category tab to OnCategoryClick, which selects the tab and
 * rebuilds the item list in a coroutine that slides the old grid away, clears it and creates one
 * button per index. Item clicks change the role's hair color or shape, move the camera for shape
 * 4, play a sound and an effect, and remove the guide hand. Show and Hide slide the panel in and
 * out and set the shared drag flag; Show then selects the first tab.
 */
using UnityEngine;
using System.Collections;
using ZenmeNia;
using Game;
using TabTale;
using System.Collections.Generic;

public class HairSalonUIControl : GameView
{
	[SerializeField]
	TallenorScrollControl m_ItemScroll;

	[SerializeField]
	HairSalonRoleControl m_RoleControl;

	[SerializeField]
	HairSalonRotateControl m_RotateControl;

	HairSalonCategoryButton m_SelectedCategoryButton;

	HairSalonItemButton m_SelectedItemButton;

	Coroutine m_UpdateListCoroutine;

    bool isFinish = false;

    /// <summary>
    /// Set once the guide hand has been shown, so it appears on one button per panel instance.
    /// </summary>
    bool m_SceneGuided = false;

    CCGuideManager m_Guide;

    [Inject]
    public HairSalonPlayCompletePSSignal completePsSignal { get; set; }


    private List<HairSalonItemButton> m_ButtonList = new List<HairSalonItemButton>();

    protected override void Start ()
	{
		base.Start();

		InitCategory();
	}

	public void InitCategory()
	{
		// Only tabs present at Start are wired; tabs added later keep their empty default handler.
		var list = GetComponentsInChildren<HairSalonCategoryButton>();
		for(int i = 0; i < list.Length; i++)
		{
			list[i].onCategoryClick = OnCategoryClick;
		}
	}

	void OnCategoryClick(HairSalonCategoryButton button)
	{
		if (m_SelectedCategoryButton != null)
		{
			m_SelectedCategoryButton.SetUnSeclected();
		}

		button.SetSelected();
		m_SelectedCategoryButton = button;

		// Runs as a coroutine because the old list slides out before it is replaced; a rebuild
		// still running is stopped, so only one list is ever built.
		if (m_UpdateListCoroutine != null)
		{
			StopCoroutine(m_UpdateListCoroutine);
		}
		m_UpdateListCoroutine = StartCoroutine(UpdateList());
	}

	IEnumerator UpdateList()
	{
		// Scrolling stays off while the grid slides 1675 units down over 0.3 s, and the wait
		// matches that tween before the grid is cleared.
		m_ItemScroll.ScrollRect.enabled = false;
		CCAction.MoveLocalY(m_ItemScroll.GridGroup.gameObject, -1675, 0.3f, LeanTweenType.linear);
		yield return new WaitForSeconds(0.3f);
		m_ItemScroll.Clear();
		yield return new WaitForEndOfFrame();
		LoadItemList();
		yield return new WaitForEndOfFrame();
		m_ItemScroll.ScrollRect.enabled = true;
	}

	void LoadItemList()
	{
		var category = m_SelectedCategoryButton.category;
        m_ButtonList.Clear();
		
        m_ItemScroll.GridGroup.SetInfo(category.GetGridInfo());

		// Indices run from 1 to GetCount inclusive, matching the 1-based icon paths and color
		// table: colors give 21 buttons, styles give 8.
		for (int  i = 1; i <= category.GetCount();i++)
		{
			HairSalonItemButton itemButton = HairSalonItemButton.Create(m_ItemScroll.GridGroup.transform, category, i);
			itemButton.SetUnSelected();
			itemButton.onHairItemClick = OnItemButtonClick;
            m_ButtonList.Add(itemButton);

            // The first button whose index differs from the current shape gets the guide hand;
            // with shape_index 1, that is button 2.
            if (!m_SceneGuided && m_RoleControl.CurRole.shape_index != i)
            {
                m_SceneGuided = true;
                m_Guide = CCGuideManager.Create(itemButton.transform);
                m_Guide.ShowHandClick(itemButton.transform.position);
            }

			// Pre-selects the button that matches the role's current shape or color, so it also
			// becomes m_SelectedItemButton.
			if (category == HairsalonCategory.HairDress && i == m_RoleControl.CurRole.shape_index)
			{
				itemButton.SetSelected();
				m_SelectedItemButton = itemButton;
			}
			else if (category == HairsalonCategory.HairColor && i == m_RoleControl.CurRole.color_index)
			{
				itemButton.SetSelected();
				m_SelectedItemButton = itemButton;
			}
        }

		m_ItemScroll.InitSize();
		m_ItemScroll.SetGridEnable(true);

    }

    void OnItemButtonClick(HairSalonItemButton button)
	{
		if (m_SelectedItemButton == button)
		{
			return;
		}
		if(m_SelectedItemButton != null)
		{
			m_SelectedItemButton.SetUnSelected();
		}

		button.SetSelected();
		m_SelectedItemButton = button;

		if (m_SelectedItemButton.category == HairsalonCategory.HairColor)
		{
			m_RoleControl.CurRole.SetHairColor(button.iconIndex);
		}
		else if (m_SelectedItemButton.category == HairsalonCategory.HairDress)
		{
            m_RoleControl.CurRole.SetHairShape(button.iconIndex, true);

			// Style 4 raises the camera to y 1.08 instead of 1.01; any running camera tween is
			// cancelled first so the two moves don't overlap.
			if (button.iconIndex == 4)
			{
				LeanTween.cancel(Camera.main.gameObject);
				LeanTween.moveLocal(Camera.main.gameObject, new Vector3(0.07f, 1.08f, -0.94f), 0.3f);
			}
			else
			{
				LeanTween.cancel(Camera.main.gameObject);
				LeanTween.moveLocal(Camera.main.gameObject, new Vector3(0.07f, 1.01f, -0.94f), 0.3f);
			}
		}

        TallenorAudio.PlaySound(TallenorAudioID.Hair_Salon_Changing_Color);

            m_RoleControl.PlayFinishedEffect();

        // The guide is destroyed on the first item click and set to null so it is not destroyed
        // twice.
        if (null != m_Guide)
        {
            Destroy(m_Guide.gameObject);
            m_Guide = null;
        }
    }


    private void SetColorselected(Color pColor)
    {
        foreach (HairSalonItemButton child in m_ButtonList)
        {
            if (child.hairColor == pColor)
            {
                child.SetSelected();
            }
            else
            {
                child.SetUnSelected();
            }
        }
    }


	public void Show()
	{
		m_ItemScroll.Clear();
		m_SelectedCategoryButton = null;

		var buttons = GetComponentsInChildren<HairSalonCategoryButton>();
		foreach (var button in buttons)
		{
			button.SetUnSeclected();
		}

		LeanTween.cancel(gameObject);
		// After the 0.5 s slide, dragging is allowed, the role's shape is reset to 1, and the
		// first tab found is selected, which rebuilds its list.
		LeanTween.moveLocalX(gameObject, 0, 0.5f).setOnComplete(()=>{
            HairSalonData.Instance.canDrag = true;
            m_RoleControl.CurRole.shape_index = 1;
            OnCategoryClick(buttons[0]);
		});
	}

	public void Hide()
	{
        HairSalonData.Instance.canDrag = false;

        LeanTween.cancel(gameObject);
		LeanTween.moveLocalX(gameObject, 324, 0.5f);
	}
}
