// Stand-in for the Unity engine (UnityEngine.Networking, UnityEngine.WWW): web requests doing real HTTP with HttpClient, completed on the frame loop. Not the engine; no drawing or sound.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	// The reply of one exchange: failure is set when no HTTP answer came.
	internal class HttpReply
	{
		public long code;
		public string status;
		public byte[] data = new byte[0];
		public string failure;

		private static readonly HttpClient client = new HttpClient();

		// Sends on a background task; the caller completes on the frame loop (EngineHost.Post), or when it polls isDone.
		public static Task<HttpReply> Send(string method, string url, byte[] body, string contentType, Dictionary<string, string> headers)
		{
			return Task.Run(async () =>
			{
				HttpReply reply = new HttpReply();
				try
				{
					HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url);
					if (body != null)
					{
						request.Content = new ByteArrayContent(body);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
					}
					foreach (KeyValuePair<string, string> header in headers)
					{
						if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
						{
							request.Content.Headers.Remove(header.Key);
							request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
						}
					}
					using (HttpResponseMessage response = await client.SendAsync(request))
					{
						reply.code = (long)response.StatusCode;
						reply.status = reply.code + " " + response.ReasonPhrase;
						reply.data = await response.Content.ReadAsByteArrayAsync();
					}
				}
				catch (Exception e)
				{
					reply.failure = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				return reply;
			});
		}
	}

	public class DownloadHandler : IDisposable
	{
		public byte[] data { get; private set; }
		public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
		internal virtual void Receive(byte[] bytes, string url) { data = bytes; }
		public void Dispose() { }
	}

	public class DownloadHandlerBuffer : DownloadHandler
	{
	}

	// The bundle's contents are not read: it is an empty bundle named after the last part of its address.
	public class DownloadHandlerAssetBundle : DownloadHandler
	{
		public AssetBundle assetBundle { get; private set; }
		/// <summary>
		/// The version and crc arguments are ignored in this stub; Unity uses the version for
		/// caching and checks the downloaded bundle against the crc.
		/// </summary>
		public DownloadHandlerAssetBundle(string url, uint version, uint crc) { }

		internal override void Receive(byte[] bytes, string url)
		{
			base.Receive(bytes, url);
			assetBundle = new AssetBundle { name = url.Split('?')[0].TrimEnd('/').Split('/')[^1] };
		}
	}

	public class UnityWebRequest : IDisposable
	{
		private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		private byte[] body;
		private string contentType;
		private Task<HttpReply> task;
		private AsyncOperation operation;
		private bool done;
		public string url { get; set; }
		public string method { get; set; } = "GET";
		public DownloadHandler downloadHandler { get; set; }
		public string error { get; private set; }
		public bool isError { get; private set; }
		public long responseCode { get; private set; }
		public ulong downloadedBytes { get; private set; }
		public bool isDone { get { Finish(); return done; } }

		public UnityWebRequest() { }
		public UnityWebRequest(string url) { this.url = url; }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
		}

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			return new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer(), body = formData.data, contentType = "application/x-www-form-urlencoded" };
		}

		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
		{
			return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAssetBundle(uri, version, crc) };
		}

		public void SetRequestHeader(string name, string value) { headers[name] = value; }

		public AsyncOperation Send()
		{
			operation = new AsyncOperation();
			task = HttpReply.Send(method, url, body, contentType, headers);
			task.ContinueWith(t => EngineHost.Post(Finish));
			return operation;
		}

		private void Finish()
		{
			if (done || task == null || !task.IsCompleted)
			{
				return;
			}
			HttpReply reply = task.Result;
			done = true;
			isError = reply.failure != null;
			error = reply.failure ?? (reply.code >= 400 ? "HTTP/1.1 " + reply.status : null);
			responseCode = reply.code;
			downloadedBytes = (ulong)reply.data.Length;
			if (!isError && downloadHandler != null)
			{
				downloadHandler.Receive(reply.data, url);
			}
			operation.Complete();
		}

		/// <summary>
		/// Does nothing in this stub; Unity's Dispose frees the request's native resources.
		/// </summary>
		public void Dispose() { }
	}
}

namespace UnityEngine
{
	public class WWWForm
	{
		private readonly StringBuilder fields = new StringBuilder();
		public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }

		public void AddField(string fieldName, string value)
		{
			fields.Append(fields.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// A coroutine yielding it waits until the reply came (read on the frame loop); error is set on a failure or an HTTP error status.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private readonly Task<Networking.HttpReply> task;
		private Networking.HttpReply reply;
		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			task = Networking.HttpReply.Send("GET", url, null, null, new Dictionary<string, string>());
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Networking.HttpReply.Send("POST", url, form.data, "application/x-www-form-urlencoded", new Dictionary<string, string>());
		}

		private bool Finish()
		{
			if (reply == null && task.IsCompleted)
			{
				reply = task.Result;
			}
			return reply != null;
		}

		public bool isDone { get { return Finish(); } }
		public override bool keepWaiting { get { return !isDone; } }
		public string error { get { return !isDone ? null : reply.failure ?? (reply.code >= 400 ? reply.status : null); } }
		public byte[] bytes { get { return isDone ? reply.data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		public void Dispose() { }
	}
}
