// Stand-in for GUIAnimatorFREE: the namespace the game imports and never uses. Not the real library.
namespace GUIAnimatorFREE
{
	internal static class NamespaceAnchor
	{
	}
}
