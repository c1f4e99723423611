using System;
using System.Collections.Generic;

namespace UnifiedNetwork
{
	/// <summary>
	/// Runs the network's callbacks on the frame loop, catching and logging what they throw.
	/// The Add methods run the callback at once: they are called on the frame loop, where the
	/// connections raise their events (see TcpConnection), so a message's handler has run before the
	/// next message is deserialized into the same Inbound object. A null handler is skipped.
	/// Post queues work from any thread; DispatcherUpdate runs it, in order, every frame.
	/// </summary>
	public class Dispatcher
	{
		private Queue<Action> posted = new Queue<Action>();

		public void AddMessageReceivedEvent(OnMessageReceived handler, Inbound inbound)
		{
			if (handler != null)
			{
				Run(() => handler(inbound));
			}
		}

		public void AddConnectionEvent(ConnectionEvent connectionEvent)
		{
			if (connectionEvent != null)
			{
				Run(() => connectionEvent());
			}
		}

		public void AddDisconnectionEvent(ConnectionEvent disconnectionEvent)
		{
			if (disconnectionEvent != null)
			{
				Run(() => disconnectionEvent());
			}
		}

		public void Post(Action action)
		{
			lock (posted)
			{
				posted.Enqueue(action);
			}
		}

		/// <summary>
		/// Runs what was posted before this call; later posts wait for the next frame.
		/// </summary>
		public void Update()
		{
			Action[] actions;
			lock (posted)
			{
				actions = posted.ToArray();
				posted.Clear();
			}
			for (int i = 0; i < actions.Length; i++)
			{
				Run(actions[i]);
			}
		}

		private static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				UnifiedLogger.Log(LoggerMode.ERROR, e.ToString());
			}
		}
	}
}
