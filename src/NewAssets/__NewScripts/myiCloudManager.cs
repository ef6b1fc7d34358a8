using System.Collections;
using UnityEngine;

/// <summary>
/// myiCloudManager: legt die Spielstände unter einem Schlüssel in iCloud ab und holt sie zurück.
/// </summary>
public class myiCloudManager : MonoBehaviour
{
	public string key = "saveGames";
	public string textLoaded = string.Empty;

	/// <summary>
	/// Read textLoaded only after this coroutine has finished; each call overwrites it.
	/// </summary>
	public virtual IEnumerator SaveToiCloud(string text)
	{
		iCloudStore.SetString(key, text);
		yield return null;
	}

	public virtual IEnumerator LoadFromiCloud()
	{
		textLoaded = iCloudStore.GetString(key);
		yield return null;
	}
}
