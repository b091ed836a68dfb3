// Stand-in for Unity's WWW: a real HTTP GET through HttpClient, yielded until done.
// When the environment variable WWW_FOLDER names a folder, http(s)://host/path is answered at once
// from <WWW_FOLDER>/host/path instead (a missing file gives error "404"): it stands in for servers
// that can't be reached here.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		public readonly string url;
		// null means OK; written before done
		public string error;
		public byte[] bytes;
		volatile bool done;

		public WWW(string url)
		{
			this.url = url;
			string folder = Environment.GetEnvironmentVariable("WWW_FOLDER");
			if (!string.IsNullOrEmpty(folder) && (url.StartsWith("http://") || url.StartsWith("https://")))
			{
				Uri uri = new Uri(url);
				string path = Path.Combine(folder, uri.Host, uri.AbsolutePath.TrimStart('/'));
				if (File.Exists(path))
					bytes = File.ReadAllBytes(path);
				else
					error = "404";
				done = true;
				return;
			}
			_ = Get();
		}

		async Task Get()
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url);
				bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			done = true;
		}


		public override bool keepWaiting { get { return !done; } }

		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

		// images are not decoded: a blank placeholder
		public Texture2D texture { get { return new Texture2D(2, 2); } }

		public void LoadImageIntoTexture(Texture2D tex)
		{
		}

		public void Dispose()
		{
		}
	}
}
