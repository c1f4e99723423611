// The game's own BaseShop (missing from the first commit): what every shop product has; the Shop* records derive
// from it.
public class BaseShop
{
	public int _id;

	/// <summary>
	/// The localisation id of the product's name.
	/// </summary>
	public int name;

	public bool isActive;

	/// <summary>
	/// The product group (ShopConfig.ID_GROUP_*), set by the loader.
	/// </summary>
	public int group;
}
