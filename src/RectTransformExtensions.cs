using UnityEngine;

public static class RectTransformExtensions
{
    /// <summary>
    /// Sets the width and keeps the height.
    /// </summary>
    public static void SetWidth( this RectTransform _this , float width )
    {
        _this.sizeDelta = new Vector2( width , _this.sizeDelta.y );
    }
}
