// Stand-in for BestHTTP: HTTPRequest sends real HTTP (GET, form POST, raw POST) with one shared HttpClient and calls back on the frame loop. Not the real library.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

namespace BestHTTP
{
	public class HTTPRequest
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

		private readonly OnRequestFinishedDelegate callback;
		private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
		private List<KeyValuePair<string, string>> fields;

		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
		{
		}

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			MethodType = methodType;
			this.callback = callback;
		}

		public Uri Uri { get; private set; }
		public HTTPMethods MethodType { get; set; }
		public byte[] RawData { get; set; }
		/// <summary>
		/// Stored only: this stub never reads it, while BestHTTP uses it to choose its own TLS
		/// implementation.
		/// </summary>
		public bool UseAlternateSSL { get; set; }

		public void AddHeader(string name, string value)
		{
			headers.Add(new KeyValuePair<string, string>(name, value));
		}

		public void AddField(string fieldName, string value)
		{
			if (fields == null)
			{
				fields = new List<KeyValuePair<string, string>>();
			}
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public HTTPRequest Send()
		{
			HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
			if (RawData != null)
			{
				message.Content = new ByteArrayContent(RawData);
			}
			else if (fields != null)
			{
				message.Content = new FormUrlEncodedContent(fields);
			}
			foreach (KeyValuePair<string, string> header in headers)
			{
				if (header.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				// A content header such as Content-Type is refused by the request headers, so on a
				// request with no body it is dropped here, whereas BestHTTP sends every added
				// header.
				if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
				{
					message.Content.Headers.Remove(header.Key);
					message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			Run(message);
			return this;
		}

		private async void Run(HttpRequestMessage message)
		{
			HTTPResponse response = null;
			try
			{
				using (HttpResponseMessage reply = await client.SendAsync(message).ConfigureAwait(false))
				{
					byte[] data = await reply.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					response = new HTTPResponse((int)reply.StatusCode, reply.ReasonPhrase, data);
				}
			}
			catch (Exception e)
			{
				Debug.Log("HTTP " + MethodType + " " + Uri + " failed: " + e.Message);
			}
			EngineHost.Post(() =>
			{
				if (callback == null)
				{
					return;
				}
				try
				{
					callback(this, response);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			});
		}
	}

	public class HTTPResponse
	{
		internal HTTPResponse(int statusCode, string message, byte[] data)
		{
			StatusCode = statusCode;
			Message = message;
			Data = data;
		}

		public int StatusCode { get; private set; }
		public string Message { get; private set; }
		public byte[] Data { get; private set; }

		public bool IsSuccess
		{
			get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; }
		}

		public string DataAsText
		{
			get { return Data == null ? string.Empty : System.Text.Encoding.UTF8.GetString(Data); }
		}

		public Texture2D DataAsTexture2D
		{
			get
			{
				Texture2D texture = new Texture2D(0, 0);
				texture.LoadImage(Data);
				return texture;
			}
		}
	}

	public static class HTTPManager
	{
		public static readonly BestHTTP.Logger.ILogger Logger = new BestHTTP.Logger.DefaultLogger();
	}
}

namespace BestHTTP.Logger
{
	public interface ILogger
	{
		Loglevels Level { get; set; }
	}

	public class DefaultLogger : ILogger
	{
		public Loglevels Level { get; set; }
	}
}
