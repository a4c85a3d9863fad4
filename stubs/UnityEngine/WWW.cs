// Stand-in for Unity's WWW/WWWForm (UnityEngine): real HTTP and file:// through HttpClient.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Fetches a URL in the background: GET, or POST of a WWWForm; file:// URLs read the disk.
	/// Until isDone, error is null and bytes empty.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		// One client for every request; its default handler follows the http_proxy setting.
		static readonly HttpClient Client = new HttpClient();

		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public override bool keepWaiting { get { return !isDone; } }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Task.Run(() => Fetch(form));
		}

		async Task Fetch(WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					bytes = await File.ReadAllBytesAsync(new Uri(url).LocalPath, cancel.Token);
				}
				else
				{
					HttpResponseMessage response;
					if (form == null)
					{
						response = await Client.GetAsync(url, cancel.Token);
					}
					else
					{
						var content = new ByteArrayContent(form.data);
						content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
						response = await Client.PostAsync(url, content, cancel.Token);
					}
					using (response)
					{
						bytes = await response.Content.ReadAsByteArrayAsync(cancel.Token);
						if (!response.IsSuccessStatusCode)
						{
							error = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			done = true;
		}

		/// <summary>
		/// Aborts a download that is still running.
		/// </summary>
		public void Dispose()
		{
			cancel.Cancel();
		}

		/// <summary>
		/// Form-URL-encodes text as UTF-8, a space becoming '+'.
		/// </summary>
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}

	/// <summary>
	/// Fields posted by WWW as application/x-www-form-urlencoded.
	/// </summary>
	public class WWWForm
	{
		readonly StringBuilder fields = new StringBuilder();

		internal byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }

		public void AddField(string fieldName, string value)
		{
			fields.Append(fields.Length == 0 ? "" : "&").Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}
}
