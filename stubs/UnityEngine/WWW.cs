// Stand-in for UnityEngine.WWW and AssetBundle: file:// URLs read from disk, http:// fetched for
// real (through the http_proxy setting); a bundle is art, its Load gives a blank object of the asked kind.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> task;
		string failure;
		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(Fetch);
		}

		byte[] Fetch()
		{
			try
			{
				if (url.StartsWith("file://")) return File.ReadAllBytes(url.Substring(7));
				HttpResponseMessage r = client.GetAsync(url).Result;
				if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
				return r.Content.ReadAsByteArrayAsync().Result;
			}
			catch (Exception e)
			{
				failure = (e.InnerException ?? e).Message;
				return new byte[0];
			}
		}

		// Waits (up to a timeout) for the transfer, so a coroutine resumes on the next frame as it would once done.
		public bool isDone { get { task.Wait(TimeSpan.FromSeconds(20)); return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { task.Wait(); return failure; } }
		public byte[] bytes { get { return task.Result; } }
		public string text { get { return Encoding.UTF8.GetString(task.Result); } }
		public AssetBundle assetBundle { get { return error == null ? new AssetBundle { name = url } : null; } }
		public Texture2D texture { get { return new Texture2D(); } }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

		public void Dispose() { }
	}

	public partial class AssetBundle : Object
	{
		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type) { return EngineHost.Placeholder(name, type); }
		public Object[] LoadAll() { return new Object[0]; }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
