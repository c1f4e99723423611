using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnifiedNetwork;
using UnifiedNetwork.Test;
using UnityEngine;
using Xunit;

/// <summary>
/// The network core (src/UnifiedNetwork) over loopback: against the game server stand-in, and against a
/// bare socket where a test must choose how the bytes are cut into reads.
/// </summary>
public class NetworkTests
{
	private static TestOutbound Sample(string text, int number)
	{
		TestOutbound outbound = new TestOutbound();
		outbound.testString = text;
		outbound.testByte = 7;
		outbound.testShort = -300;
		outbound.testInt = number;
		outbound.testLong = 1000000000000;
		outbound.testFloat = 1.23f;
		return outbound;
	}

	/// <summary>
	/// The bytes the game's own packer puts on the wire for one message.
	/// </summary>
	private static byte[] Frame(byte opCode, Outbound outbound)
	{
		MessagePacker packer = new MessagePacker(new ConnectorOptions("127.0.0.1", 0, ConnectionProtocol.TCP));
		Message message = packer.BeginCreateMessageToSend(opCode);
		outbound.Serialize(message.buffer);
		packer.EndCreateMessageToSend(message);
		return message.buffer.Data.Take(message.buffer.writePos).ToArray();
	}

	[Fact]
	public void TestByteBuffer_NineTypesRoundTripThroughOneReusedByteBuf()
	{
		UnityEngine.Random.InitState(7);
		TestByteBuffer test = new GameObject("TestByteBuffer").AddComponent<TestByteBuffer>();
		string log = Phone.Capture(test.StartTest);
		Assert.Equal(test.numberIterations, log.Split('\n').Count(line => line.Contains("ByteBuffer test ") && line.Contains(" done")));
		Assert.DoesNotContain("Wrong", log);
	}

	[Fact]
	public void MessageSplitAcrossTwoReads_IsDeliveredWhole()
	{
		TestOutbound sent = Sample("split ă â ẩ ơ", 123456);
		byte[] frame = Frame(5, sent);
		WithBareServer((connector, peer, received) =>
		{
			int cut = frame.Length / 2;
			peer.Write(frame, 0, cut);
			peer.Flush();
			Thread.Sleep(200);
			Phone.Pump(() => false, 0.2);
			Assert.Empty(received);

			peer.Write(frame, cut, frame.Length - cut);
			Assert.True(Phone.Pump(() => received.Count == 1));
			Assert.Equal((sent.testString, sent.testByte, sent.testShort, sent.testInt, sent.testLong, sent.testFloat), received[0]);
		});
	}

	[Fact]
	public void TwoMessagesInOneRead_AreBothDeliveredWhole()
	{
		TestOutbound first = Sample("first", 1);
		TestOutbound second = Sample("second ễ", 2);
		byte[] both = Frame(5, first).Concat(Frame(5, second)).ToArray();
		WithBareServer((connector, peer, received) =>
		{
			peer.Write(both, 0, both.Length);
			Assert.True(Phone.Pump(() => received.Count == 2));
			// One TestInbound serves opcode 5, so each handler must run before the next message is read into it.
			Assert.Equal(("first", 1), (received[0].Item1, received[0].Item4));
			Assert.Equal(("second ễ", 2), (received[1].Item1, received[1].Item4));
		});
	}

	[Fact]
	public void AMessageThatCannotBeWrittenOrRead_IsNeitherSentNorHandled()
	{
		TestOutbound good = Sample("good", 3);
		byte[] frame = Frame(5, good);
		WithBareServer((connector, peer, received) =>
		{
			// A string past the u16 length cannot be written: nothing of that message goes out, the next one does.
			Phone.Capture(() => connector.Send(5, Sample(new string('a', 70000), 1)));
			connector.Send(5, good);
			byte[] read = new byte[frame.Length];
			peer.ReadTimeout = 5000;
			for (int count = 0; count < read.Length; )
			{
				count += peer.Read(read, count, read.Length - count);
			}
			Assert.Equal(frame, read);

			// A message holding only its opcode cannot be read: its handler is not called, the next one's is.
			Phone.Capture(() =>
			{
				peer.Write(new byte[] { 1, 0, 5 }.Concat(frame).ToArray(), 0, 3 + frame.Length);
				Assert.True(Phone.Pump(() => received.Count > 0));
				Phone.Pump(() => false, 0.2);
			});
			Assert.Equal(("good", 3), (Assert.Single(received).Item1, received[0].Item4));
		});
	}

	/// <summary>
	/// Connects a Connector, with TestInbound registered on opcode 5, to a bare loopback socket the test writes to.
	/// </summary>
	private static void WithBareServer(Action<Connector, NetworkStream, System.Collections.Generic.List<(string, byte, short, int, long, float)>> body)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		try
		{
			var received = new System.Collections.Generic.List<(string, byte, short, int, long, float)>();
			Connector connector = new Connector();
			connector.Initialize(new ConnectorOptions("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, ConnectionProtocol.TCP));
			connector.RegisterReceiver(5, new TestInbound(), inbound =>
			{
				TestInbound m = (TestInbound)inbound;
				received.Add((m.testString, m.testByte, m.testShort, m.testInt, m.testLong, m.testFloat));
			});
			var accepted = listener.AcceptTcpClientAsync();
			connector.Connect();
			Assert.True(Phone.Pump(() => connector.IsConnected()));
			using (TcpClient peer = accepted.Result)
			{
				peer.NoDelay = true;
				body(connector, peer.GetStream(), received);
			}
			connector.Disconnect();
		}
		finally
		{
			listener.Stop();
		}
	}

	[Fact]
	public void TestConnector_ConnectsToTheServerStandIn_ShakesHands_PingsPrintsLatency_AndDisconnects()
	{
		GameServer.Server server = new GameServer.Server();
		int port = server.Start(0);
		try
		{
			TestConnector test = new GameObject("TestConnector").AddComponent<TestConnector>();
			test.hostName = "127.0.0.1";
			test.port = port;
			test.protocol = ConnectionProtocol.TCP;
			test.unifiedNetworkLoggerMode = LoggerMode.ERROR;
			EngineHost.Step();

			Connector connector = null;
			string log = Phone.Capture(() =>
			{
				test.Connect();
				connector = (Connector)typeof(TestConnector).GetField("connector", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(test);
				Phone.Pump(() => connector.IsConnected());
			});
			Assert.Contains("Callback: connecting", log);
			Assert.Contains("Callback: connected", log);

			// The handshake carries the client version (Config.CLIENT_VERSION, 19) as an i16; its reply reaches the handler.
			int handshakeCode = -1;
			connector.RegisterReceiver(BaseOpCode.HAND_SHAKE, new HandshakeInbound(), inbound => handshakeCode = ((HandshakeInbound)inbound).code);
			connector.Send(BaseOpCode.HAND_SHAKE, (short)19);
			Assert.True(Phone.Pump(() => handshakeCode >= 0));
			Assert.Equal(0, handshakeCode);

			log = Phone.Capture(() =>
			{
				test.Ping();
				Phone.Pump(() => connector.GetLatestLatency() > 0);
				test.PrintLatency();
				test.Disconnect();
			});
			Assert.Contains("Ping: True", log);
			string latency = log.Split('\n').First(line => line.Contains("Latest latency: "));
			latency = latency.Substring(latency.IndexOf("Latest latency: ") + "Latest latency: ".Length);
			Assert.True(double.Parse(latency.Substring(0, latency.IndexOf("ms"))) > 0);
			Assert.Contains("Callback: disconnecting", log);
			Assert.Contains("Callback: disconnected", log);
			// Reconnect after a disconnect connects the same connector again.
			Phone.Capture(() =>
			{
				test.Reconnect();
				Assert.True(Phone.Pump(() => connector.IsConnected()));
				test.Disconnect();
			});
			UnityEngine.Object.Destroy(test.gameObject);
		}
		finally
		{
			server.Stop();
		}
	}
}
