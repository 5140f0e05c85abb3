// Engine stand-in (UnityEngine): WWW and WWWForm over HttpClient (which honours http_proxy),
// asset bundles and their cache as plain holders (a bundle loaded by LoadFromCacheOrDownload is cached
// at the version given, whatever the number; a plain WWW caches nothing).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public void AddBinaryData(string name, byte[] data) { AddField(name, Convert.ToBase64String(data)); }
		/// <summary>
		/// The file name and MIME type are ignored and the bytes go as a Base64 text field, whereas
		/// Unity sends a multipart upload.
		/// </summary>
		public void AddBinaryData(string name, byte[] data, string file, string mime) { AddBinaryData(name, data); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); } }
	}

	/// <summary>An HTTP request sent when made; asking whether it is done waits for the answer.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		Task task;
		byte[] body = new byte[0];
		string err;
		public string url { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; }
		internal int? version;

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			responseHeaders = new Dictionary<string, string>();
			var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				req.Content = new ByteArrayContent(postData);
				req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (var h in headers.Where(h => h.Key != "Content-Type"))
					req.Headers.TryAddWithoutValidation(h.Key, h.Value);
			task = Send(req);
		}
		async Task Send(HttpRequestMessage req)
		{
			try
			{
				if (req.RequestUri.IsFile) { body = System.IO.File.ReadAllBytes(req.RequestUri.LocalPath); responseHeaders["STATUS"] = "HTTP/1.1 200 OK"; return; }
				HttpResponseMessage r = await client.SendAsync(req).ConfigureAwait(false);
				body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				responseHeaders["STATUS"] = "HTTP/1.1 " + (int)r.StatusCode + " " + r.ReasonPhrase;
				foreach (var h in r.Headers.Concat(r.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { err = e.InnerException != null ? e.InnerException.Message : e.Message; }
		}
		/// <summary>
		/// This blocks for up to 30 seconds on the pending request, unlike Unity, where isDone
		/// returns at once.
		/// </summary>
		public bool isDone { get { task.Wait(TimeSpan.FromSeconds(30)); return task.IsCompleted; } }
		/// <summary>
		/// Gives only 0 or 1, whereas Unity reports partial progress.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public float uploadProgress { get { return progress; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone ? body : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(); t.LoadImage(bytes); return t; } }
		public AudioClip audioClip { get { return new AudioClip(); } }
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip(); }
		public void LoadImageIntoTexture(Texture2D t) { t.LoadImage(bytes); }
		public AssetBundle assetBundle
		{
			get
			{
				if (!isDone || err != null) return null;
				AssetBundle b = new AssetBundle(url, bytes);
				if (version != null) Caching.Add(url, version.Value);
				return b;
			}
		}
		public void Dispose() { }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace("+", " ")); }
		/// <summary>
		/// Always downloads again even when that version is cached, unlike Unity, which loads a
		/// cached version from the cache.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url) { version = version }; }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return LoadFromCacheOrDownload(url, version); }
	}

	/// <summary>A downloaded bundle: its bytes are the names of the scenes and assets it holds, a line each.</summary>
	public class AssetBundle : Object
	{
		static List<AssetBundle> loaded = new List<AssetBundle>();
		string[] entries;
		public AssetBundle(string url, byte[] data)
		{
			name = url;
			entries = Encoding.UTF8.GetString(data).Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			loaded.Add(this);
		}
		public Object mainAsset { get { return null; } }
		public bool isStreamedSceneAssetBundle { get { return entries.Any(e => e.EndsWith(".unity")); } }
		public string[] GetAllScenePaths() { return entries.Where(e => e.EndsWith(".unity")).ToArray(); }
		public string[] GetAllAssetNames() { return entries.Where(e => !e.EndsWith(".unity")).ToArray(); }
		public bool Contains(string n) { return entries.Contains(n); }
		/// <summary>
		/// Loads by name through Resources and ignores the bundle's contents, unlike Unity, which
		/// loads the asset from the bundle.
		/// </summary>
		public Object LoadAsset(string n) { return Resources.Load(n); }
		public T LoadAsset<T>(string n) where T : Object { return Resources.Load<T>(n); }
		public Object LoadAsset(string n, Type t) { return Resources.Load(n, t); }
		public Object Load(string n) { return LoadAsset(n); }
		/// <summary>
		/// Always empty, whereas Unity returns every asset in the bundle.
		/// </summary>
		public Object[] LoadAllAssets() { return new Object[0]; }
		public void Unload(bool all) { loaded.Remove(this); destroyed = true; }
		public static void UnloadAllAssetBundles(bool all) { foreach (AssetBundle b in loaded.ToList()) b.Unload(all); }
	}
	public sealed class Caching
	{
		static HashSet<string> cached = new HashSet<string>();
		internal static void Add(string url, int version) { cached.Add(url + "#" + version); }
		public static bool ready { get { return true; } }
		public static bool IsVersionCached(string url, int version) { return cached.Contains(url + "#" + version); }
		public static bool ClearAllCachedVersions(string assetBundleName) { return cached.RemoveWhere(k => k.Substring(0, k.LastIndexOf('#')).EndsWith("/" + assetBundleName)) > 0; }
		public static bool CleanCache() { cached.Clear(); return true; }
		public static bool ClearCache() { return CleanCache(); }
		public static long maximumAvailableDiskSpace = long.MaxValue;
		public static long spaceOccupied { get { return cached.Count; } }
	}
}
