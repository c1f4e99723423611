// Stand-in for BestHTTP: bare names that the vendored fragments in src/BestHTTP need (SignalR, SocketIO, ServerSentEvents, WebSocket, connections); no project code calls them. Not the real library.
namespace BestHTTP.Connections
{
	public abstract class ConnectionBase
	{
	}
}

namespace BestHTTP.Cookies
{
	internal static class NamespaceAnchor
	{
	}
}

namespace BestHTTP.JSON
{
	internal static class NamespaceAnchor
	{
	}
}

namespace BestHTTP.SignalR
{
	public sealed class Connection
	{
	}
}

namespace BestHTTP.SignalR.Hubs
{
	public class Hub
	{
	}
}

namespace BestHTTP.SignalR.Messages
{
	public struct ClientMessage
	{
	}

	public sealed class MethodCallMessage
	{
	}

	public sealed class FailureMessage
	{
	}

	public sealed class ProgressMessage
	{
	}

	public sealed class ResultMessage
	{
	}
}

namespace BestHTTP.SignalR.Transports
{
	public abstract class TransportBase
	{
	}

	public enum TransportStates
	{
	}
}

namespace BestHTTP.SignalR.Authentication
{
	public interface IAuthenticationProvider
	{
	}
}

namespace BestHTTP.ServerSentEvents
{
	public class EventSource
	{
	}

	public sealed class Message
	{
	}
}

namespace BestHTTP.SocketIO
{
	public sealed class Socket
	{
	}

	public sealed class Packet
	{
	}
}

namespace BestHTTP.WebSocket
{
	/// <summary>
	/// Empty in this stub, unlike BestHTTP's WebSocket, which has Open, Send and Close methods and
	/// OnOpen and OnMessage events.
	/// </summary>
	public sealed class WebSocket
	{
	}

	public sealed class WebSocketResponse
	{
	}
}

namespace BestHTTP.WebSocket.Frames
{
	public class WebSocketFrame
	{
	}

	public sealed class WebSocketFrameReader
	{
	}
}
