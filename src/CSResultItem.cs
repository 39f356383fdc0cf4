/*
 * A clickable result thumbnail that carries a cover photo id and shows a sprite set from outside.
 * After the base button handling, each click is passed on to onPhotoClick.
 */
using System;
using TabTale;
using UnityEngine;
using UnityEngine.UI;


public class CSResultItem: ZenmeNia.TallenorUINormalButton
{
	[SerializeField]
	private CoverPhotoID m_PhotoID;
	[SerializeField]
	private GameObject m_Selected;
	[SerializeField]
	private GameObject m_Normal;
	[SerializeField]
	private Image m_Photo;
	/// <summary>
	/// Starts as an empty delegate so OnClick can invoke it with no subscriber attached.
	/// </summary>
	public Action<CSResultItem> onPhotoClick = delegate(CSResultItem t) {};

	public CoverPhotoID PhotoID {
		get {
			return m_PhotoID;
		}
	}

	public void SetSprite(Sprite _sprite)
	{
		m_Photo.sprite = _sprite;
	}

	protected override void OnClick ()
	{
		base.OnClick ();
		onPhotoClick (this);
	}

	public void SetSelected(bool enable)
	{
	}

	public void setBoardEnable(bool enable)
	{
		m_Normal.SetActive (enable);
	}
}
