// One opponent of the quick-match list.
public class QuickMatchOpponentItem
{
	GameConfig.PhysicalAttribute _physicalAttributes;
	GameConfig.Attributes _attributes;

	/// <summary>
	/// Keeps both references as given; the getters return those same objects, which is why the
	/// looks compare as the same instance.
	/// </summary>
	public QuickMatchOpponentItem(GameConfig.PhysicalAttribute a_physicalAttributes, GameConfig.Attributes a_attributes)
	{
		_physicalAttributes = a_physicalAttributes;
		_attributes = a_attributes;
	}

	public GameConfig.PhysicalAttribute PhysicalAttributes { get { return _physicalAttributes; } }
	public GameConfig.Attributes Attributes { get { return _attributes; } }
}
