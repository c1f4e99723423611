/// <summary>
/// What every shop product shares: id, name (a localisation key), active flag, and the product
/// group the loader sets.
/// </summary>
public class BaseShop
{
	public int _id;
	public int name;
	public bool isActive;
	public int group;
}
