/// <summary>
/// The hair salon's tools and panels: the three washing steps, then the style panel's hairstyle
/// and colour lists. The names go into the saved lock ids ("HairColor_007").
/// </summary>
public enum HairsalonCategory
{
    Shampoo,
    Shower,
    Direr,
    HairDress,
    HairColor,
}
