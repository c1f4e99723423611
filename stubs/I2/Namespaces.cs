// Stand-in for I2 Localization: the namespace the game imports and never uses. Not the real library.
namespace I2.Loc
{
	internal static class NamespaceAnchor
	{
	}
}
