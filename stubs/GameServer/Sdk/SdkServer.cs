// Stand-in for the studio's SDK web service (the HTTP server of SdkManager.serverAddress): location, leaderboards, the studio's own ads, the feedback form, the news images, the tracking posts and the game's server list, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer.Sdk
{
	/// <summary>
	/// Answers the routes the SDK's managers call, in their envelope {code, data} (code 0 = success).
	/// The boards read the game server stand-in's players.
	/// </summary>
	public class SdkServer
	{
		/// <summary>
		/// The country the location route gives every caller: SDK_COUNTRY, else "US". The server list's
		/// countryConfig (data/servers.json) says where online play is allowed.
		/// </summary>
		public static string Country = Environment.GetEnvironmentVariable("SDK_COUNTRY") ?? "US";

		/// <summary>
		/// The feedback forms posted, each as its one text field.
		/// </summary>
		public readonly List<string> Feedback = new List<string>();

		/// <summary>
		/// The tracking activities posted, each with its client_id header and the event's fields.
		/// </summary>
		public readonly List<(string ClientId, JsonElement Fields)> Activities = new List<(string ClientId, JsonElement Fields)>();

		private readonly Leaderboards leaderboards;

		private readonly Server server;

		private HttpListener listener;

		private string address;

		public SdkServer(Server server)
		{
			leaderboards = new Leaderboards(server);
			this.server = server;
		}

		/// <summary>
		/// Listens on 127.0.0.1:port (0 = a free port) and returns the base address, ending in "/".
		/// </summary>
		public string Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			address = "http://127.0.0.1:" + port + "/";
			server.WebAddress = address;
			listener = new HttpListener();
			listener.Prefixes.Add(address);
			listener.Start();
			Thread accepter = new Thread(Accept);
			accepter.IsBackground = true;
			accepter.Name = "SdkServer accept";
			accepter.Start();
			return address;
		}

		public void Stop()
		{
			listener.Close();
		}

		private void Accept()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Answer(context));
			}
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string route = request.Url.AbsolutePath.Trim('/');
			string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			object reply = null;
			byte[] raw = null;
			try
			{
				switch (request.HttpMethod + " " + route)
				{
					case "GET location":
						string ip = request.RemoteEndPoint.Address.ToString();
						reply = Envelope(0, new Dictionary<string, string> { { "region", string.Empty }, { "city", string.Empty }, { "ip_address", ip },
							{ "country_code", Country }, { "country_name", new RegionInfo(Country).EnglishName } });
						break;
					case "GET location/ip":
						reply = Envelope(0, request.RemoteEndPoint.Address.ToString());
						break;
					case "GET leaderboard":
						reply = Envelope(0, leaderboards.Load(request.QueryString["lb"], Number(request.QueryString["offset"]), Number(request.QueryString["limit"])));
						break;
					case "POST leaderboard":
						leaderboards.Save(JsonDocument.Parse(body).RootElement);
						reply = Envelope(0, null);
						break;
					case "GET ads/moregames":
						reply = Envelope(0, Ads.MoreGames(address, Number(request.QueryString["offset"]), Number(request.QueryString["limit"])));
						break;
					case "GET ads/bubble":
						reply = Envelope(0, Ads.Bubbles(address));
						break;
					case "POST feedback":
						lock (Feedback)
						{
							Feedback.Add(WebUtility.UrlDecode(body.Substring(body.IndexOf('=') + 1)));
							Console.WriteLine("[SdkServer] feedback: " + Feedback[Feedback.Count - 1].Replace("\n", " | "));
						}
						reply = Envelope(0, null);
						break;
					case "POST sdk/app/activity":
						JsonElement fields = JsonDocument.Parse(body).RootElement.Clone();
						lock (Activities)
						{
							Activities.Add((request.Headers["client_id"], fields));
						}
						Console.WriteLine("[SdkServer] activity " + fields.GetProperty("activityType") + " " + fields.GetProperty("activityTypeExtend"));
						reply = Envelope(0, null);
						break;
					case "POST servers":
						// The game server beside it, on 127.0.0.1 (also in its IPv6 form, which the client takes when the
						// plain GET to every listed ip fails), and where online play is allowed.
						reply = Envelope(0, new Dictionary<string, object> {
							{ "servers", new[] { new Dictionary<string, object> { { "ip", "127.0.0.1" }, { "ipv6", "::ffff:127.0.0.1" }, { "port", server.Port } } } },
							{ "countryConfig", GameData.File("servers").GetProperty("countryConfig") } });
						break;
					default:
						if (request.HttpMethod == "GET" && (route.StartsWith("ads/image/") || route.StartsWith("news/image/")))
						{
							raw = Ads.Image;
						}
						break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("[SdkServer] " + request.HttpMethod + " " + request.RawUrl + " failed: " + e.Message);
				reply = Envelope(400, null);
			}
			HttpListenerResponse response = context.Response;
			if (reply == null && raw == null)
			{
				response.StatusCode = 404;
			}
			else
			{
				response.ContentType = raw != null ? "image/png" : "application/json";
				raw = raw ?? JsonSerializer.SerializeToUtf8Bytes(reply);
				response.OutputStream.Write(raw, 0, raw.Length);
			}
			response.Close();
		}

		private static Dictionary<string, object> Envelope(int code, object data)
		{
			return new Dictionary<string, object> { { "code", code }, { "data", data } };
		}

		private static int Number(string value)
		{
			int number;
			return int.TryParse(value, out number) ? number : 0;
		}
	}
}
