using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnifiedNetwork
{
	/// <summary>
	/// The TCP connection. Connecting and reading run on background threads; what they find (the
	/// connect result, a copy of each read's bytes, the close) is posted to a Dispatcher that
	/// DispatcherUpdate runs on the frame loop, so the state events and OnDataReceived are raised
	/// there, one read at a time. Connect raises CONNECTING, then CONNECTED or, on failure,
	/// DISCONNECTED; Disconnect raises DISCONNECTING and DISCONNECTED; a remote close DISCONNECTED.
	/// </summary>
	public class TcpConnection : AbstractConnection
	{
		private Dispatcher frameLoop;

		private TcpClient client;

		public TcpConnection(ConnectorOptions options) : base(options)
		{
		}

		public override bool Initialize()
		{
			frameLoop = new Dispatcher();
			return true;
		}

		/// <summary>
		/// Does nothing unless disconnected, or forceReconnect is set: then it disconnects first.
		/// </summary>
		public override void Connect(bool forceReconnect = false)
		{
			if (state != ConnectionState.DISCONNECTED)
			{
				if (!forceReconnect)
				{
					return;
				}
				Disconnect();
			}
			TcpClient tcp = new TcpClient();
			tcp.NoDelay = true;
			client = tcp;
			DispatcherUpdate.Instance.Register(frameLoop);
			RaiseConnectionEvent(ConnectionState.CONNECTING);
			tcp.ConnectAsync(options.Address, options.Port).ContinueWith(task =>
			{
				if (task.IsFaulted || task.IsCanceled)
				{
					frameLoop.Post(() => Closed(tcp, task.Exception));
				}
				else
				{
					frameLoop.Post(() => Opened(tcp));
				}
			});
		}

		public override void Disconnect()
		{
			if (client == null)
			{
				return;
			}
			TcpClient tcp = client;
			RaiseConnectionEvent(ConnectionState.DISCONNECTING);
			client = null;
			tcp.Close();
			DispatcherUpdate.Instance.Unregister(frameLoop);
			RaiseConnectionEvent(ConnectionState.DISCONNECTED);
		}

		public override bool IsConnected()
		{
			return state == ConnectionState.CONNECTED;
		}

		/// <summary>
		/// Sends the frame [2, 0, PING, pingId]: the length 2 covers the opcode and the id.
		/// </summary>
		public override bool Ping(byte pingId)
		{
			if (!IsConnected())
			{
				return false;
			}
			Send(new byte[] { 2, 0, BaseOpCode.PING, pingId }, 4);
			return true;
		}

		/// <summary>
		/// A blocking write: the socket has taken its own copy of the bytes when it returns, so the
		/// caller may reuse data at once. A failed write closes the connection.
		/// </summary>
		public override void Send(byte[] data, int bytesNeedWrite)
		{
			if (!IsConnected())
			{
				return;
			}
			TcpClient tcp = client;
			try
			{
				tcp.GetStream().Write(data, 0, bytesNeedWrite);
			}
			catch (Exception e)
			{
				frameLoop.Post(() => Closed(tcp, e));
			}
		}

		public override IPEndPoint GetConnectedIPEndPoint()
		{
			if (client == null || !IsConnected())
			{
				return null;
			}
			return client.Client.RemoteEndPoint as IPEndPoint;
		}

		private void Opened(TcpClient tcp)
		{
			if (client != tcp)
			{
				tcp.Close();
				return;
			}
			UnifiedLogger.Log(LoggerMode.INFO, "Connected to " + options.Address + ":" + options.Port);
			Thread reader = new Thread(() => Read(tcp));
			reader.IsBackground = true;
			reader.Name = "TcpConnection reader";
			reader.Start();
			RaiseConnectionEvent(ConnectionState.CONNECTED);
		}

		/// <summary>
		/// On the reader thread: posts a copy of every read, then the close.
		/// </summary>
		private void Read(TcpClient tcp)
		{
			byte[] buffer = new byte[options.MaxMessageSize];
			Exception error = null;
			try
			{
				NetworkStream stream = tcp.GetStream();
				while (true)
				{
					int count = stream.Read(buffer, 0, buffer.Length);
					if (count <= 0)
					{
						break;
					}
					byte[] received = new byte[count];
					Buffer.BlockCopy(buffer, 0, received, 0, count);
					frameLoop.Post(() => Received(tcp, received));
				}
			}
			catch (Exception e)
			{
				error = e;
			}
			frameLoop.Post(() => Closed(tcp, error));
		}

		private void Received(TcpClient tcp, byte[] received)
		{
			if (client == tcp)
			{
				RaiseDataReceivedEvent(received, received.Length);
			}
		}

		/// <summary>
		/// Ignored when the connection was already closed or replaced.
		/// </summary>
		private void Closed(TcpClient tcp, Exception error)
		{
			if (client != tcp)
			{
				return;
			}
			client = null;
			tcp.Close();
			UnifiedLogger.Log(LoggerMode.INFO, "Connection to " + options.Address + ":" + options.Port + " closed" + (error == null ? string.Empty : ": " + error.Message));
			DispatcherUpdate.Instance.Unregister(frameLoop);
			RaiseConnectionEvent(ConnectionState.DISCONNECTED);
		}
	}
}
