using UnityEngine;
using UnityEngine.UI;

public static class ImageExtensions
{
    /// <summary>
    /// Changes only alpha; RGB stays as is.
    /// </summary>
    public static void SetAlpha( this Image _this , float alpha )
    {
        Color tNowColor = _this.color;
        tNowColor.a = alpha;
        _this.color = tNowColor;
    }

    /// <summary>
    /// Shows the sprite at the Resources path, at its own size when asked.
    /// </summary>
    public static void SetSprite( this Image _this , string path , bool nativeSize )
    {
        ZenmeNia.TallenorSprite.SetSprite( _this , path , nativeSize );
    }
}
