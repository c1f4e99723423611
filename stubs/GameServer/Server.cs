// Stand-in for the game's server: listens on 127.0.0.1 and hands each message to the handler of its opcode.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// Answers one message: the request is the body after the opcode.
	/// </summary>
	public delegate void Handler(Server server, Session session, Reader request);

	/// <summary>
	/// Marks a static method of the form Handler as the handler of an opcode. Every such method in
	/// this assembly (one file per opcode in Handlers/) is found at start.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class OpcodeAttribute : Attribute
	{
		public byte Opcode { get; private set; }

		public OpcodeAttribute(byte opcode)
		{
			Opcode = opcode;
		}
	}

	public class Server
	{
		private static readonly Dictionary<byte, Handler> handlers = FindHandlers();

		/// <summary>
		/// Held while a handler runs, so handlers run one at a time whatever session they serve.
		/// </summary>
		private readonly object gate = new object();

		private readonly List<Session> sessions = new List<Session>();

		/// <summary>
		/// Every account, by device id. Touched only by handlers, which run one at a time.
		/// </summary>
		public readonly Accounts Accounts = new Accounts();

		/// <summary>
		/// The matchmaking queue, friend rooms and matches, with the timer that runs them.
		/// </summary>
		public readonly Arena Arena = new Arena();

		/// <summary>
		/// The web service beside this server (the SDK stand-in: its Start sets it), which serves the news images.
		/// </summary>
		public string WebAddress = "http://127.0.0.1:8090/";

		private TcpListener listener;

		/// <summary>
		/// The port it listens on, once started (the server list names it).
		/// </summary>
		public int Port;

		/// <summary>
		/// Listens on 127.0.0.1:port (0 = any free port) and returns the port it got.
		/// </summary>
		public int Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread accepter = new Thread(Accept);
			accepter.IsBackground = true;
			accepter.Name = "GameServer accept";
			accepter.Start();
			Arena.Start(this);
			return Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			listener.Stop();
			Session[] open;
			lock (sessions)
			{
				open = sessions.ToArray();
			}
			foreach (Session session in open)
			{
				session.Close();
			}
		}

		/// <summary>
		/// Sends one message [length][op][payload] to the session's client.
		/// </summary>
		public void Push(Session session, byte op, Writer payload)
		{
			session.Send(Wire.Frame(op, payload.ToArray()));
		}

		/// <summary>
		/// Runs an action of another thread (the arena's timer) under the handlers' lock.
		/// </summary>
		public void Locked(Action action)
		{
			lock (gate)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					Console.WriteLine("[GameServer] timer failed: " + e);
				}
			}
		}

		internal void Handle(Session session, byte op, Reader request)
		{
			lock (gate)
			{
				Handler handler;
				if (!handlers.TryGetValue(op, out handler))
				{
					Console.WriteLine("[GameServer] no handler for op " + op);
					return;
				}
				try
				{
					handler(this, session, request);
				}
				catch (Exception e)
				{
					Console.WriteLine("[GameServer] op " + op + " failed: " + e);
				}
			}
		}

		internal void Closed(Session session)
		{
			lock (sessions)
			{
				sessions.Remove(session);
			}
			lock (gate)
			{
				if (session.Account != null && session.Account.Session == session)
				{
					Arena.Leave(this, session.Account);
					session.Account.Session = null;
				}
			}
		}

		private void Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				Session session = new Session(this, client);
				lock (sessions)
				{
					sessions.Add(session);
				}
				session.Start();
			}
		}

		private static Dictionary<byte, Handler> FindHandlers()
		{
			Dictionary<byte, Handler> found = new Dictionary<byte, Handler>();
			foreach (Type type in typeof(Server).Assembly.GetTypes())
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					OpcodeAttribute opcode = method.GetCustomAttribute<OpcodeAttribute>();
					if (opcode != null)
					{
						found.Add(opcode.Opcode, (Handler)Delegate.CreateDelegate(typeof(Handler), method));
					}
				}
			}
			return found;
		}
	}
}
