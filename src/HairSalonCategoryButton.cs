/*
 * A category tab that swaps its background and icon sprites between selected and unselected looks
 * and forwards clicks to onCategoryClick. While selected it refuses touch, so clicking the active
 * tab does nothing.
 */
using UnityEngine;
using ZenmeNia;
using UnityEngine.UI;
using System;

public class HairSalonCategoryButton : TallenorUINormalButton
{
	[SerializeField]
	private Sprite m_Selected;

	[SerializeField]
	private Sprite m_UnSelected;

	[SerializeField]
	private Image m_icon;
    public Sprite m_IconSelected;
    public Sprite m_IconUnSelected;

	/// <summary>
	/// Defaults to an empty handler so OnClick can call it before a listener is assigned.
	/// </summary>
	public Action<HairSalonCategoryButton> onCategoryClick = (t) => {};
	public HairsalonCategory category;

	private Image m_Background;

	protected Image background {
		get {
			if (null == m_Background) {
				m_Background = GetComponent<Image>();
			}

			return m_Background;
		}
	}

	public bool InSelected;

	protected override bool IsTouchEnabled {
		get {
			if (InSelected)
				return false;
			return base.IsTouchEnabled;
		}
	}

	protected override void OnClick ()
	{
		onCategoryClick(this);
	}

	public void SetSelected()
	{
		background.sprite = m_Selected;
        m_icon.sprite = m_IconSelected;
		InSelected = true;
	}

	public void SetUnSeclected()
	{
		background.sprite = m_UnSelected;
        m_icon.sprite = m_IconUnSelected;
		InSelected = false;
	}
}
