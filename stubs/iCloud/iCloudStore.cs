// Stand-in for iCloud key-value storage: a folder stands for the person's iCloud, one file a key.
using System.IO;
using UnityEngine;

public static class iCloudStore
{
	// Setting: the folder; by default inside persistentDataPath.
	public static string folder;
	static string Dir { get { return folder ?? Path.Combine(Application.persistentDataPath, "iCloud"); } }
	public static void SetString(string key, string value) { Directory.CreateDirectory(Dir); File.WriteAllText(Path.Combine(Dir, key), value); }
	public static string GetString(string key) { string f = Path.Combine(Dir, key); return File.Exists(f) ? File.ReadAllText(f) : ""; }
}
