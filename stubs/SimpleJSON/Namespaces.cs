// Stand-in for SimpleJSON: the namespace the game imports and never uses. Not the real library.
namespace SimpleJSON
{
	internal static class NamespaceAnchor
	{
	}
}
