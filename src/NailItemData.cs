/// <summary>
/// Holds one nail item's category, texture index and sort index. It builds the item's resource
/// paths and text keys from these values.
/// </summary>
public class NailItemData
{
    public NailCategory category;
    public int texture_index;
    public int sort_index;
    public string key;

    public NailItemData(NailCategory _category, int _texture_index, int _sort_index)
    {
        this.category = _category;
        this.texture_index = _texture_index;
        this.sort_index = _sort_index;
        // For example, a sort index of 7 gives a key ending "_007". D3 pads to three digits, and
        // larger numbers keep all of their digits.
        this.key = string.Format("nailsalon_{0}_{1:D3}", _category.ToString(), _sort_index);
    }

    public string GetIconPath()
    {
        return NailCategoryExtensions.GetItemSpritePath(this.category, this.texture_index);
    }

    public string GetToolPath()
    {
        return NailCategoryExtensions.GetItemToolPath(this.category, this.texture_index);
    }

    public string GetKey(int index)
    {
        return string.Format("Nail Salon_{0}_{1:D3}", this.category.ToString(), index);
    }
}
