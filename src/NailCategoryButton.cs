/*
 * Category tab in a scrollable list. Create instantiates the prefab under a parent and fills it
 * from a NailCategory. The Selected setter swaps between the normal and selected icon and
 * background, and a click forwards the button to onCategoryClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

/// <summary>
/// 指甲类型
/// </summary>
public class NailCategoryButton : TallenorScrollDragButton
{
    private NailCategory m_Category;

    public NailCategory category
    {
        get { return m_Category; }
    }

    [SerializeField]
    private Image m_Icon;
    [SerializeField]
    private Image m_IconSelected;
    [SerializeField]
    private Image m_Bg;
    [SerializeField]
    private Sprite m_BgSprite;
    [SerializeField]
    private Sprite m_BgSpriteSelected;
    
    //埋点
    public string flurryKey;

    /// <summary>
    /// Initialized to an empty handler so OnClick can invoke it without a null check.
    /// </summary>
    public Action<NailCategoryButton> onCategoryClick = (t) => { };
    
    public static NailCategoryButton Create(NailCategory category, Transform parent)
    {
        var button = TallenorLoad.Instantiate<NailCategoryButton>("UI/button/NailCategoryButton", parent);

        button.InitInfo(category);

        return button;
    }

    void InitInfo(NailCategory category)
    {
        m_Category = category;

        name = category.GetName();

        TallenorSprite.SetSprite(m_Icon, category.GetCategorySpritePath(false), false);

        TallenorSprite.SetSprite(m_IconSelected, category.GetCategorySpritePath(true), false);
        // The button starts in the unselected look; Selected must be set to change it.
        m_IconSelected.gameObject.SetActive(false);

        
        m_Bg.sprite = m_BgSprite;
    }

    /// <summary>
    /// Write-only: selection isn't stored, only shown through which icon is active and which
    /// background sprite is set.
    /// </summary>
    public bool Selected
    {
        set
        {
            if (value)
            {
                m_Icon.gameObject.SetActive(false);
                m_IconSelected.gameObject.SetActive(true);

                m_Bg.sprite = m_BgSpriteSelected;
            }
            else
            {
                m_Icon.gameObject.SetActive(true);
                m_IconSelected.gameObject.SetActive(false);
                
                m_Bg.sprite = m_BgSprite;
            }
        }
    }

    protected override void OnClick()
    {
        base.OnClick();

        onCategoryClick(this);
    }
}
