// Stand-in for the Unity 4 engine's assets and storage: Resources (a folder plus the host's prefabs), TextAsset,
// PlayerPrefs (a file), WWW (HttpClient or file://) and AssetBundle (a zip of such files).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
	}

	public static class Resources
	{
		// Setting: the folder that stands for the project's Resources.
		public static string folder = "Resources";
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		// The host's prefabs (Unity's assets that are not files here), found before the folder.
		public static void Register(string path, Object asset) { registered[path] = asset; }
		internal static void Clear() { registered.Clear(); cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Object o;
			if (registered.TryGetValue(path, out o)) return type.IsInstanceOfType(o) ? o : null;
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
			if (file == null) return null;
			if (!cache.TryGetValue(file, out o)) cache[file] = o = FromBytes(Path.GetFileName(path), Path.GetExtension(file), File.ReadAllBytes(file));
			return o != null && type.IsInstanceOfType(o) ? o : null;
		}

		internal static Object FromBytes(string name, string extension, byte[] data)
		{
			switch (extension.ToLowerInvariant())
			{
				case ".wav": return AudioClip.FromWav(name, data);
				case ".png": case ".jpg": return Texture2D.FromBytes(name, data);
				default: return new TextAsset(data) { name = name };
			}
		}

		/// <summary>
		/// Finishes at once and unloads nothing in this stub, unlike Unity, which frees
		/// unreferenced assets over the following frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != File_)
				{
					values = new Dictionary<string, string>();
					loadedFrom = File_;
					if (File.Exists(loadedFrom))
						foreach (string line in File.ReadAllLines(loadedFrom))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(GetString(key, ""), out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0)
		{
			float v; return float.TryParse(GetString(key, ""), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		/// <summary>
		/// Writes the whole file on every set in this stub, whereas Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			if (values == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(File_)));
			File.WriteAllLines(File_, values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> task;
		string m_error;
		public string url { get; private set; }
		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://")) task = Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath));
			else task = Fetch(url);
		}
		async Task<byte[]> Fetch(string address)
		{
			HttpResponseMessage r = await client.GetAsync(address).ConfigureAwait(false);
			byte[] body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
			if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
			return body;
		}
		public bool isDone { get { return task.IsCompleted; } }
		// All of it once it has arrived (an error page from the server too); a failed connection brought nothing.
		public float progress { get { return isDone && !task.IsFaulted ? 1 : 0; } }
		public string error
		{
			get
			{
				if (!isDone) return null;
				if (task.IsFaulted) return task.Exception.InnerException.Message;
				return m_error;
			}
		}
		public byte[] bytes { get { return isDone && !task.IsFaulted ? task.Result : null; } }
		public string text { get { byte[] b = bytes; return b != null ? Encoding.UTF8.GetString(b) : ""; } }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class AssetBundle : Object
	{
		Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		// An asset bundle here is a zip of files laid out as under Resources.
		public static AssetBundle CreateFromFile(string path)
		{
			if (!File.Exists(path)) return null;
			AssetBundle b = new AssetBundle { name = Path.GetFileName(path) };
			using (ZipArchive zip = ZipFile.OpenRead(path))
				foreach (ZipArchiveEntry e in zip.Entries)
				{
					if (e.FullName.EndsWith("/")) continue;
					using (MemoryStream m = new MemoryStream()) using (Stream s = e.Open())
					{
						s.CopyTo(m);
						string key = e.FullName.Substring(0, e.FullName.Length - Path.GetExtension(e.FullName).Length);
						b.assets[key] = Resources.FromBytes(Path.GetFileName(key), Path.GetExtension(e.FullName), m.ToArray());
					}
				}
			return b;
		}
		public Object Load(string name, Type type) { Object o; return assets.TryGetValue(name, out o) && type.IsInstanceOfType(o) ? o : null; }
		/// <summary>
		/// Already done when returned in this stub, unlike Unity, which loads the asset in the
		/// background.
		/// </summary>
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type), isDone = true }; }
		/// <summary>
		/// The argument is ignored here: the bundle only forgets its assets, while Unity with true
		/// also destroys objects already loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { assets.Clear(); }
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		/// <summary>
		/// Never read in this stub; Unity limits the agent's path to these NavMesh layers, while
		/// here it moves straight over anything.
		/// </summary>
		public int walkableMask = -1;
		public float baseOffset;
		public bool updateRotation = true;
		Vector3 m_destination;
		bool moving, pending;
		public Vector3 destination { get { return m_destination; } set { SetDestination(value); } }
		// The path is computed in the agent's next step; until then it is pending and the agent has none.
		public bool SetDestination(Vector3 target) { m_destination = target; pending = true; moving = false; return true; }
		public bool pathPending { get { return pending; } }
		public bool hasPath { get { return moving; } }
		public void Stop() { moving = false; pending = false; }
		// Straight towards the destination at its speed.
		internal override void Tick(float dt)
		{
			if (pending && enabled) { pending = false; moving = true; }
			if (!moving || !enabled) return;
			Vector3 p = transform.position, d = m_destination - p;
			if (updateRotation && new Vector3(d.x, 0, d.z).magnitude > 1e-3f) transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0, d.z));
			transform.position = Vector3.MoveTowards(p, m_destination, speed * dt);
			if (Vector3.Distance(transform.position, m_destination) <= Math.Max(stoppingDistance, 1e-3f)) moving = false;
		}
	}
}
