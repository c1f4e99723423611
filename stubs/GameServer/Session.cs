// Stand-in for the game's server: one connected client, read on a thread of its own.
using System;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public class Session
	{
		private readonly Server server;

		private readonly TcpClient client;

		private readonly NetworkStream stream;

		private readonly object sendLock = new object();

		/// <summary>
		/// The device id of the last login request, and the account logged in on this connection.
		/// </summary>
		public string DeviceId;

		public Account Account;

		public Session(Server server, TcpClient client)
		{
			this.server = server;
			this.client = client;
			client.NoDelay = true;
			stream = client.GetStream();
		}

		public void Start()
		{
			Thread reader = new Thread(Read);
			reader.IsBackground = true;
			reader.Name = "GameServer session";
			reader.Start();
		}

		public void Send(byte[] frame)
		{
			bool failed = false;
			lock (sendLock)
			{
				try
				{
					stream.Write(frame, 0, frame.Length);
				}
				catch (Exception)
				{
					failed = true;
				}
			}
			// Closed outside the send lock: closing takes the server's handler lock.
			if (failed)
			{
				Close();
			}
		}

		public void Close()
		{
			client.Close();
			server.Closed(this);
		}

		/// <summary>
		/// Reads whole messages: a u16 length, then that many bytes (the opcode and the payload).
		/// </summary>
		private void Read()
		{
			byte[] header = new byte[2];
			try
			{
				while (ReadFully(header))
				{
					int length = header[0] | header[1] << 8;
					if (length < 1)
					{
						break;
					}
					byte[] body = new byte[length];
					if (!ReadFully(body))
					{
						break;
					}
					server.Handle(this, body[0], new Reader(body, 1));
				}
			}
			catch (Exception)
			{
			}
			Close();
		}

		private bool ReadFully(byte[] into)
		{
			int filled = 0;
			while (filled < into.Length)
			{
				int count = stream.Read(into, filled, into.Length - filled);
				if (count <= 0)
				{
					return false;
				}
				filled += count;
			}
			return true;
		}
	}
}
