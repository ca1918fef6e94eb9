// Stand-in for Unity's engine (UnityEngine): Resources (read from the Resources folder beside the
// program), assets, and WWW (real HTTP in the background).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Only the size is kept here, with no pixel storage; Unity's Texture2D constructor also
		/// allocates the texture's pixels.
		/// </summary>
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>
		/// Reads the size from PNG or JPEG bytes; null for anything else.
		/// </summary>
		internal static Texture2D fromBytes(byte[] b)
		{
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P')
				return new Texture2D(bigEndian(b, 16, 4), bigEndian(b, 20, 4));
			for (int i = 2; b.Length > 1 && b[0] == 0xFF && b[1] == 0xD8 && i + 9 < b.Length; i += 2 + bigEndian(b, i + 2, 2))
			{
				int marker = b[i + 1];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					return new Texture2D(bigEndian(b, i + 7, 2), bigEndian(b, i + 5, 2));
			}
			return null;
		}

		static int bigEndian(byte[] b, int at, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++) v = (v << 8) | b[at + i];
			return v;
		}

		/// <summary>
		/// A black greyscale PNG of the given size.
		/// </summary>
		internal static byte[] blankPng(int width, int height)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
			MemoryStream header = new MemoryStream();
			header.Write(bytes(width));
			header.Write(bytes(height));
			header.Write(new byte[] { 8, 0, 0, 0, 0 });
			chunk(png, "IHDR", header.ToArray());
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest, true))
				z.Write(new byte[(width + 1) * height]);
			chunk(png, "IDAT", data.ToArray());
			chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] bytes(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static void chunk(Stream s, string type, byte[] data)
		{
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			s.Write(bytes(data.Length));
			s.Write(body);
			s.Write(bytes((int)~crc));
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>
		/// X.json and X.txt load as TextAsset, X.png and X.jpg as Texture2D, X.prefab as a GameObject
		/// asset that is not in the scene. Null where nothing of that type is there.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			Object asset;
			// The cache is keyed by path alone, so the first file found fixes the type for later
			// calls: with X.json and X.png both present, asking for a Texture2D gives null here,
			// while Unity returns the texture.
			if (!sLoaded.TryGetValue(path, out asset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
				string name = Path.GetFileName(path);
				if (File.Exists(file + ".json")) asset = new TextAsset { text = File.ReadAllText(file + ".json") };
				else if (File.Exists(file + ".txt")) asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
				else if (File.Exists(file + ".png")) asset = Texture2D.fromBytes(File.ReadAllBytes(file + ".png"));
				else if (File.Exists(file + ".jpg")) asset = Texture2D.fromBytes(File.ReadAllBytes(file + ".jpg"));
				else if (File.Exists(file + ".prefab")) asset = Prefab.load(name, File.ReadAllText(file + ".prefab"));
				if (asset == null) return null;
				asset.name = name;
				sLoaded[path] = asset;
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>
		/// Every cached asset is dropped, used or not, and nothing is returned; Unity returns an
		/// AsyncOperation and unloads only assets that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { sLoaded.Clear(); }
	}

	/// <summary>
	/// A .prefab file is JSON: a key naming a component type adds it, its value's members set on
	/// it; any other key is a child object described the same way.
	/// </summary>
	static class Prefab
	{
		internal static GameObject load(string name, string json)
		{
			GameObject go = new GameObject(name);
			go.mIsAsset = true;
			go.mActiveInHierarchy = false;
			using (JsonDocument doc = JsonDocument.Parse(json)) build(go, doc.RootElement);
			return go;
		}

		static void build(GameObject go, JsonElement e)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				Type type = componentType(p.Name);
				if (type != null) set(go.AddComponent(type), p.Value);
				else
				{
					GameObject child = new GameObject(p.Name);
					child.transform.parent = go.transform;
					build(child, p.Value);
				}
			}
		}

		static Type componentType(string typeName)
		{
			return typeof(Component).Assembly.GetTypes().FirstOrDefault(x => x.Name == typeName && typeof(Component).IsAssignableFrom(x));
		}

		static void set(object target, JsonElement e)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				FieldInfo f = target.GetType().GetField(p.Name);
				PropertyInfo prop = target.GetType().GetProperty(p.Name);
				if (f != null) f.SetValue(target, value(f.FieldType, p.Value));
				else if (prop != null) prop.SetValue(target, value(prop.PropertyType, p.Value));
			}
		}

		static object value(Type type, JsonElement e)
		{
			if (type == typeof(string)) return e.GetString();
			if (type == typeof(bool)) return e.GetBoolean();
			if (type == typeof(int)) return e.GetInt32();
			if (type == typeof(float)) return e.GetSingle();
			if (type == typeof(Vector3))
			{
				float[] v = e.EnumerateArray().Select(x => x.GetSingle()).ToArray();
				return new Vector3(v[0], v[1], v[2]);
			}
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), e.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray()) array.SetValue(value(type.GetElementType(), item), i++);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
				foreach (JsonElement item in e.EnumerateArray()) list.Add(value(type.GetGenericArguments()[0], item));
				return list;
			}
			object o = Activator.CreateInstance(type);
			set(o, e);
			return o;
		}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { mFields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class AssetBundle : Object
	{
		/// <summary>
		/// There is no bundle format here: the main asset is the downloaded content as a TextAsset.
		/// </summary>
		public Object mainAsset;

		/// <summary>
		/// Empty body, so nothing is released; Unity's Unload frees the bundle's data and, when the
		/// argument is true, the objects loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	/// <summary>
	/// A GET, or a form post when there is a form, run in the background. file:// reads a file.
	/// </summary>
	public class WWW
	{
		static HttpClient sClient = new HttpClient();

		volatile bool mDone;
		byte[] mBytes = new byte[0];

		public string url;
		public string error;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Task.Run(() => fetch(form));
		}

		async Task fetch(WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://")) mBytes = File.ReadAllBytes(url.Substring(7));
				else
				{
					HttpResponseMessage reply = form == null ? await sClient.GetAsync(url) : await sClient.PostAsync(url, new FormUrlEncodedContent(form.mFields));
					mBytes = await reply.Content.ReadAsByteArrayAsync();
					if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			mDone = true;
		}

		public bool isDone { get { return mDone; } }
		public string text { get { return Encoding.UTF8.GetString(mBytes); } }
		public Texture2D texture { get { return Texture2D.fromBytes(mBytes); } }
		public AssetBundle assetBundle { get { return new AssetBundle { mainAsset = new TextAsset { text = text, name = Path.GetFileName(url) } }; } }
	}
}
