using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using GameServer;

/// <summary>
/// Another player where its screen does not matter: a plain TCP client on the server stand-in's wire
/// (stubs/GameServer/Wire.cs) that shakes hands and logs in by the account's device id, keeping what it is sent.
/// </summary>
public sealed class WireClient : IDisposable
{
	private readonly TcpClient client = new TcpClient();

	private readonly List<byte[]> received = new List<byte[]>();

	public WireClient(Account account)
	{
		client.Connect("127.0.0.1", Phone.Port);
		Send(2, new Writer().PutShort(19));
		Send(3, new Writer().PutString("", true).PutString(account.DeviceId, true).PutString("", true));
		new Thread(Read) { IsBackground = true }.Start();
	}

	public void Send(byte op, Writer payload)
	{
		byte[] frame = Wire.Frame(op, payload.ToArray());
		client.GetStream().Write(frame, 0, frame.Length);
	}

	/// <summary>
	/// The messages of one opcode it was sent so far, each without its opcode.
	/// </summary>
	public List<Reader> Got(byte op)
	{
		lock (received)
		{
			return received.Where(m => m[0] == op).Select(m => new Reader(m, 1)).ToList();
		}
	}

	private void Read()
	{
		try
		{
			NetworkStream stream = client.GetStream();
			byte[] header = new byte[2];
			while (Fill(stream, header))
			{
				byte[] body = new byte[header[0] | header[1] << 8];
				if (!Fill(stream, body))
				{
					return;
				}
				lock (received)
				{
					received.Add(body);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	private static bool Fill(NetworkStream stream, byte[] buffer)
	{
		for (int read = 0, n; read < buffer.Length; read += n)
		{
			if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
			{
				return false;
			}
		}
		return true;
	}

	public void Dispose()
	{
		client.Close();
	}
}
