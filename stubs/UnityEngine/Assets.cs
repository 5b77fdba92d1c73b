// Stands in for the engine's text assets and web requests (real HTTP, to this machine only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>A blank text asset: no text, no bytes.</summary>
	public class TextAsset : Object
	{
		public string text
		{
			get { return ""; }
		}

		public byte[] bytes
		{
			get { return new byte[0]; }
		}
	}

	/// <summary>No resource folder is shipped: every asset is absent.</summary>
	public static class Resources
	{
		/// <summary>The game's art is not shipped: a text asset or texture loads as a blank one.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset))
			{
				return new TextAsset();
			}
			if (systemTypeInstance == typeof(Texture2D))
			{
				return new Texture2D(1, 1, TextureFormat.RGBA32, false);
			}
			return null;
		}
	}

	/// <summary>
	/// An HTTP request that starts when made (GET, or POST when there is post data); a coroutine
	/// that yields it waits until it is done. Only this machine is reached: another host fails as
	/// on a device without a network.
	/// </summary>
	public sealed class WWW
	{
		private static readonly HttpClient s_client = new HttpClient();

		private readonly Task m_task;

		private string m_error;

		private byte[] m_bytes = new byte[0];

		private readonly Dictionary<string, string> m_responseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			m_task = Send(url, postData, headers);
		}

		private async Task Send(string url, byte[] postData, Hashtable headers)
		{
			try
			{
				Uri uri = new Uri(url);
				if (!uri.IsLoopback)
				{
					m_error = "Couldn't resolve host '" + uri.Host + "'";
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
				}
				if (headers != null)
				{
					foreach (DictionaryEntry header in headers)
					{
						string name = header.Key.ToString(), value = header.Value.ToString();
						if (!request.Headers.TryAddWithoutValidation(name, value) && request.Content != null)
						{
							request.Content.Headers.TryAddWithoutValidation(name, value);
						}
					}
				}
				using (HttpResponseMessage response = await s_client.SendAsync(request).ConfigureAwait(false))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					// Header names are upper case, as the engine gives them; the status line is under STATUS.
					m_responseHeaders["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
					{
						m_responseHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
					}
					foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers)
					{
						m_responseHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
					}
					if (!response.IsSuccessStatusCode)
					{
						m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				m_error = e.GetBaseException().Message;
			}
		}

		public bool isDone
		{
			get { return m_task.IsCompleted; }
		}

		/// <summary>null unless the request failed.</summary>
		public string error
		{
			get { return isDone ? m_error : null; }
		}

		/// <summary>The body as UTF-8 text; "" until done.</summary>
		public string text
		{
			get { return isDone ? Encoding.UTF8.GetString(m_bytes) : ""; }
		}

		public Dictionary<string, string> responseHeaders
		{
			get { return isDone ? m_responseHeaders : new Dictionary<string, string>(); }
		}
	}

	/// <summary>Fields sent as an URL-encoded form body.</summary>
	public sealed class WWWForm
	{
		private readonly StringBuilder m_body = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (m_body.Length > 0)
			{
				m_body.Append('&');
			}
			m_body.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(m_body.ToString()); }
		}

		/// <summary>A new table each time, holding the form's content type.</summary>
		public Hashtable headers
		{
			get
			{
				Hashtable table = new Hashtable();
				table["Content-Type"] = "application/x-www-form-urlencoded";
				return table;
			}
		}
	}
}

namespace UnityEngine.Diagnostics
{
	/// <summary>Nothing here is used; the namespace is named by a using directive.</summary>
	internal static class Utils
	{
	}
}
