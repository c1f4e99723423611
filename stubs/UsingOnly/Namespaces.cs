// Stand-in for namespaces that the game imports in `using` lines and nothing declares (studio code not in src/, and three of the game's own): empty declarations. Not the real code.
namespace Blue
{
	internal static class NamespaceAnchor
	{
	}
}

namespace BoomLegend
{
	internal static class NamespaceAnchor
	{
	}
}

namespace Com.G2.Common.Dialog
{
	internal static class NamespaceAnchor
	{
	}
}

namespace Com.G2.Common.Services
{
	internal static class NamespaceAnchor
	{
	}
}

namespace ConstDefine
{
	internal static class NamespaceAnchor
	{
	}
}

namespace DragonSoul
{
	internal static class NamespaceAnchor
	{
	}
}

namespace G2
{
	internal static class NamespaceAnchor
	{
	}
}

namespace G2.Util
{
	internal static class NamespaceAnchor
	{
	}
}

namespace GameConfig
{
	internal static class NamespaceAnchor
	{
	}
}

namespace Gamecore.Scriptable
{
	internal static class NamespaceAnchor
	{
	}
}

namespace Security
{
	internal static class NamespaceAnchor
	{
	}
}

namespace Stores
{
	internal static class NamespaceAnchor
	{
	}
}

namespace ALLATRO.App.ChangeName
{
	internal static class NamespaceAnchor
	{
	}
}

namespace ALLATRO.App.GameRoom
{
	internal static class NamespaceAnchor
	{
	}
}

namespace ALLATRO.App.Notice
{
	internal static class NamespaceAnchor
	{
	}
}
