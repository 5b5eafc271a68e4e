// Stand-in for the Unity engine (UnityEngine.WWW): an HTTP GET over HttpClient, started at construction
// on a background task; a coroutine yielding it waits until it is done.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly Task task;
		volatile bool done;
		byte[] body;
		string errorText;

		public WWW(string url)
		{
			Uri uri;
			if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https" && uri.Scheme != "file"))
			{
				errorText = string.IsNullOrEmpty(url) ? "Empty URL" : "Invalid URL: " + url;
				body = new byte[0];
				done = true;
				return;
			}
			task = Task.Run(() => Fetch(uri));
		}

		async Task Fetch(Uri uri)
		{
			try
			{
				if (uri.IsFile)
				{
					body = await System.IO.File.ReadAllBytesAsync(uri.LocalPath, cancel.Token).ConfigureAwait(false);
					return;
				}
				using (HttpResponseMessage response = await client.GetAsync(uri, cancel.Token).ConfigureAwait(false))
				{
					body = await response.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
					{
						errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				errorText = e.Message;
				if (body == null)
				{
					body = new byte[0];
				}
			}
			finally
			{
				done = true;
			}
		}

		public bool isDone
		{
			get { return done; }
		}

		/// <summary>0 until done, then 1.</summary>
		public float progress
		{
			get { return done ? 1f : 0f; }
		}

		/// <summary>Null on success; the failure otherwise (including a non-2xx status).</summary>
		public string error
		{
			get { return done ? errorText : null; }
		}

		/// <summary>The body as UTF-8 text ("" until done).</summary>
		public string text
		{
			get { return done && body != null ? Encoding.UTF8.GetString(body) : ""; }
		}

		/// <summary>A blank placeholder texture (images are not decoded).</summary>
		public Texture texture
		{
			get { return new Texture { name = "WWW texture" }; }
		}

		public void Dispose()
		{
			if (!done)
			{
				cancel.Cancel();
			}
		}
	}
}
