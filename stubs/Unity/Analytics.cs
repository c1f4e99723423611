// Stand-in for UnityEngine.Analytics: the namespace the game imports and never uses. Not the real engine.
namespace UnityEngine.Analytics
{
	internal static class NamespaceAnchor
	{
	}
}
