// Stand-in for WWW and AssetBundle (Unity 4). WWW reads file:// URLs and makes real http://
// requests. A bundle is one text file in the stand-in's own plain format:
//   lines up to the first "@@asset <name>" line are a comment; each "@@asset <name>" line starts
//   an entry whose following lines, to the next such line, are that asset's text (a TextAsset).
// A bundle with no entries is an art bundle: its art loads as blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly System.Net.Http.HttpClient _http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<byte[]> _task;
		byte[] _bytes;
		string _error;
		AssetBundle _bundle;

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form.data) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, headers == null ? null : headers.Keys.Cast<object>().ToDictionary(k => k.ToString(), k => headers[k].ToString())) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				try { _bytes = File.ReadAllBytes(url.Substring("file://".Length)); }
				catch (Exception e) { _error = "Couldn't open file " + url + ": " + e.Message; }
				_task = Task.FromResult(_bytes);
				return;
			}
			System.Net.Http.HttpRequestMessage request = new System.Net.Http.HttpRequestMessage(postData == null ? System.Net.Http.HttpMethod.Get : System.Net.Http.HttpMethod.Post, url);
			if (postData != null) request.Content = new System.Net.Http.ByteArrayContent(postData);
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			_task = Task.Run(async () =>
			{
				using (System.Net.Http.HttpResponseMessage response = await _http.SendAsync(request))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
					return body;
				}
			});
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

		public string url { get; private set; }
		public bool isDone { get { return _task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0.5f; } }
		public string error
		{
			get
			{
				if (!isDone) return null;
				if (_task.IsFaulted) return _task.Exception.GetBaseException().Message;
				return _error;
			}
		}
		public byte[] bytes { get { return isDone && !_task.IsFaulted ? (_bytes = _bytes ?? _task.Result) : null; } }
		public string text { get { byte[] b = bytes; return b == null ? null : Encoding.UTF8.GetString(b); } }
		public AssetBundle assetBundle { get { return _bundle ?? (_bundle = bytes == null ? null : AssetBundle.CreateFromMemoryImmediate(bytes)); } }
		public Texture2D texture { get { return new Texture2D(1, 1) { name = url }; } }
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly List<string> _fields = new List<string>();
		public void AddField(string name, string value) { _fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", _fields)); } }
	}

	public class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> _texts = new Dictionary<string, byte[]>();
		internal readonly Dictionary<string, Object> _objects = new Dictionary<string, Object>();
		bool _unloaded;

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			AssetBundle b = new AssetBundle();
			string key = null;
			StringBuilder text = null;
			foreach (string line in Encoding.UTF8.GetString(binary).Replace("\r\n", "\n").Split('\n'))
			{
				if (line.StartsWith("@@asset "))
				{
					if (key != null) b._texts[key] = Encoding.UTF8.GetBytes(text.ToString());
					key = line.Substring("@@asset ".Length).Trim();
					text = new StringBuilder();
				}
				else if (text != null) text.Append(text.Length > 0 ? "\n" : "").Append(line);
			}
			if (key != null) b._texts[key] = Encoding.UTF8.GetBytes(text.ToString().TrimEnd('\n'));
			return b;
		}
		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			return new AssetBundleCreateRequest { assetBundle = CreateFromMemoryImmediate(binary), _isDone = true, _progress = 1 };
		}

		public bool Contains(string name) { return _texts.ContainsKey(name); }
		public Object Load(string name) { return Load(name, typeof(Object)); }
		/// <summary>A text entry is a TextAsset; an object the host put in (EngineHost.AddAsset) is
		/// itself, or its component of the type asked for; art the bundle lacks is a blank
		/// placeholder; a prefab or a text it lacks is null, as Unity gives null.</summary>
		public Object Load(string name, Type type)
		{
			if (_unloaded) return null;
			byte[] text;
			Object asset;
			if (_objects.TryGetValue(name, out asset) && type.IsInstanceOfType(asset)) return asset;
			if (asset is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)asset).GetComponent(type);
			if (_texts.TryGetValue(name, out text) && (type == typeof(Object) || type == typeof(TextAsset))) return new TextAsset(name, text);
			return Assets.Blank(type, name);
		}
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type), _isDone = true, _progress = 1 }; }
		public void Unload(bool unloadAllLoadedObjects) { _unloaded = true; }
	}

	public class AssetBundleRequest : AsyncOperation { public Object asset { get; internal set; } }
	public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }

	static class Assets
	{
		/// <summary>A blank placeholder for art, null for anything else (prefabs, texts). A blank
		/// ScriptableObject holds its art as a saved one does: a blank for each serialized art field
		/// left empty, one in an array (a TextureRegion its material, with a texture).</summary>
		public static Object Blank(Type type, string name)
		{
			Object o = null;
			if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(1, 1);
			else if (type == typeof(AudioClip)) o = new AudioClip();
			else if (type == typeof(Font)) o = new Font();
			else if (type == typeof(Shader)) o = new Shader();
			else if (type == typeof(Material)) o = new Material((Shader)null) { mainTexture = new Texture2D(1, 1) };
			else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
			{
				o = ScriptableObject.CreateInstance(type);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					Type art = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
					Object blank = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && f.GetValue(o) == null && art != type ? Blank(art, name) : null;
					if (blank == null) continue;
					Array one = Array.CreateInstance(art, 1);
					one.SetValue(blank, 0);
					f.SetValue(o, f.FieldType.IsArray ? one : (object)blank);
				}
			}
			if (o != null) o.name = Path.GetFileName(name);
			return o;
		}
	}
}
