/// <summary>
/// Holds only the Type enum naming three kinds of shop item.
/// </summary>
public class ShopItem
{
	public enum Type { Shoe, Racquet, Outfit }
}
